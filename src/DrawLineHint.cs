/*
 * Reads the points of each LineRenderer in LineList and saves them as JSON, one file per scene, in
 * a HintConfig folder under Application.dataPath's Resources.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

//画线编辑器
[RequireComponent(typeof(LineRenderer))]
public class DrawLineHint :MonoBase
{
    [SerializeField]
    public List<LineRenderer> LineList = new List<LineRenderer>();//所有曲线

    //保存
    [ContextMenu("Save To Josn")]
    public void  Save()
    {
        HintConfig allMapInfo = new HintConfig();
        allMapInfo.HintLines = new List<HintPoints>();
        // The order of LineList becomes the order of HintLines, and each point is copied as x, y,
        // z into a MyVector.
        for (int i = 0; i < LineList.Count; i++)
        {
            HintPoints p = new HintPoints();
            p.Points =new List<MyVector>();
            for (int j= 0; j< LineList[i].positionCount; j++)
            {
                Vector3 vector =LineList[i].GetPosition(j);
                p.Points.Add(new MyVector(vector.x, vector.y, vector.z));
            }
            allMapInfo.HintLines.Add(p);
        }

        string jsonStr = JsonMapper.ToJson(allMapInfo);

        string path = Application.dataPath+ "/Resources/HintConfig";
        // The file is named after the active scene, e.g. Level1.json for a scene called Level1.
        string name = SceneManager.GetActiveScene().name + ".json";
        Singleton<SaveDateCtrl>.Instance.WriteLocal(jsonStr, path, name);
        SceneInformation.Instance.Show("存储完成");
        print("存储完毕");
    }



}
