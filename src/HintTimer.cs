using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using UnityEngine.SceneManagement;
using LitJson;

public class HintTimer {

    private int index = 0;
    private HintConfig hintData;
    public Stopwatch _stopWatch { get; set; }

    public HintTimer()
    {
        _stopWatch = new Stopwatch();

        Singleton<EventManager>.Instance.AddListenEvent(EventsType.SCENE_ENTER, Clear);
    }

    ~HintTimer()
    {
        _stopWatch = null;

        Singleton<EventManager>.Instance.RemoveListenEvent(EventsType.SCENE_ENTER, Clear);
    }


    /// <summary>
    /// 添加步数
    /// </summary>
    /// <param name="sw">Stopwatch.</param>
    public void AddStepTime(Stopwatch sw)
    {
        // The first step loads the scene's saved config, or starts an empty one when the scene has
        // none, and resets its pause list, discarding earlier pause times.
        if(hintData==null)
        {
            ReadData();
            hintData.PauseTimes = new List<double>();
        }
       
        sw.Stop();
        // Pauses the game at each recorded step.
        Time.timeScale = 0;
        // Milliseconds to seconds, e.g. 2500 ms gives 2.5.
        double time = sw.ElapsedMilliseconds * 0.001f;
        hintData.PauseTimes.Add(time);
        UnityEngine.Debug.Log(string.Format("录入一步,{0}秒，当前共{1}步", time, ++index));
    }

    public void SaveStepTime()
    {
        _stopWatch.Stop();
        // With no step added since the last save or scene entry there is nothing to write, and the
        // saved file is kept.
        if (hintData == null)
        {
            return;
        }
        string json =  JsonMapper.ToJson(hintData);

        string path = Application.dataPath + "/Resources/HintConfig";
        string fileName = SceneManager.GetActiveScene().name + ".json";
        Singleton<SaveDateCtrl>.Instance.WriteLocal(json, path, fileName);
        UnityEngine.Debug.Log(string.Format("存储完毕,共{0}步", index));

        // The next AddStepTime reloads the file just written, so paths stored there are kept.
        hintData = null;
    }

    private void ReadData()
    {
        string json = ReadResroucesFile();
        if (json == null)
        {
            hintData = new HintConfig();
            return;
        }
        hintData = JsonMapper.ToObject<HintConfig>(json);
    }

    private string ReadResroucesFile()
    {
        TextAsset text = Resources.Load<TextAsset>("HintConfig/"+SceneManager.GetActiveScene().name);

        if(!text)
        {
            return null;
        }
        return text.text;
    }

    public void Clear()
    {
        hintData = null;
        index = 0;
        _stopWatch.Stop();
    }
}
