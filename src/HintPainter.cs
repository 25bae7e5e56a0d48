/*
 * Keeps finger-hint paths as an ordered list of steps, each a list of points. Steps are appended
 * or the newest is removed, and the list empties whenever the SCENE_ENTER event fires. In hint
 * mode the steps are copied into a config and written as JSON named after the active scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 手指绘制
/// </summary>
public class HintPainter {

    //每次描绘的步
    public List<HintDots> Steps;
    public HintPainter()
    {
        Steps = new List<HintDots>();

        Singleton<EventManager>.Instance.AddListenEvent(EventsType.SCENE_ENTER, Clear);
    }

    ~HintPainter()
    {
        Steps = null;
        Singleton<EventManager>.Instance.RemoveListenEvent(EventsType.SCENE_ENTER, Clear);
    }

    /// <summary>
    /// 添加步数
    /// </summary>
    /// <param name="dots">Dots.</param>
    public void AddStep(List<Vector3> dots)
    {
        // The caller's list is stored by reference, so later edits to that list change this step.
        Steps.Add(new HintDots() { Dots = dots });
        Debug.Log(string.Format("新增一步，当前总步数{0}", Steps.Count));
    }

    /// <summary>
    /// 删除一步
    /// </summary>
    public void DeleteStep()
    {
        if(Steps.Count>0)
        {
            Steps.Remove(Steps.Last());
            Debug.Log(string.Format("删除一步，当前总步数{0}", Steps.Count));
        }
       
    }

    /// <summary>
    /// 存储整个步
    /// </summary>
    public void SaveSteps()
    {
        // Outside hint mode nothing is written.
        if (!Singleton<HintHelper>.Instance.IsHintMode)
        {
            return;
        }
        HintConfig hc = new HintConfig();
        hc.HintLines = new List<HintPoints>();
        for (int i = 0; i < Steps.Count; i++)
        {
            HintPoints hp = new HintPoints();
            hp.Points = new List<MyVector>();
            for (int j = 0; j < Steps[i].Dots.Count; j++)
            {
                Vector3 p = Steps[i].Dots[j];
                hp.Points.Add(new MyVector(p.x, p.y, p.z));
            }
            hc.HintLines.Add(hp);
        }

        string json = LitJson.JsonMapper.ToJson(hc);
        string path = Application.dataPath + "/Resources/HintConfig";
        // For scene "Level1" the file is Level1.json in the Resources/HintConfig folder.
        string fileName = SceneManager.GetActiveScene().name+".json";
        Singleton<SaveDateCtrl>.Instance.WriteLocal(json, path, fileName);
        Debug.Log("存储完毕共 "+Steps.Count+" 步");
    }

    public void Clear()
    {
        Steps.Clear();
    }
}
