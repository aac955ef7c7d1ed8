/*
 * Loads a fixed set of JSON config files through LoadMgr and deserializes them with Json.NET into
 * public lists, grouping heroes by type as they load. Init must run first: it resets the name list
 * and the cursor, then loads every file synchronously in order. After the last file, the rank,
 * house and dianjiang events are merged into one list sorted by need and keyed by need in
 * dic_event. Level data is not cached; it is read from a per-hundred level file on each GetLvData
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;
using System.Collections;

public class ConfigDataMgr : NormalSingleton<ConfigDataMgr>
{
    public List<DataEvent> list_rank = new List<DataEvent>();
    public List<DataEvent> list_house = new List<DataEvent>();
    public List<DataEvent> list_dianjiang = new List<DataEvent>();
    public List<DataEvent> list_event = new List<DataEvent>();
    public Dictionary<int, DataEvent> dic_event = new Dictionary<int, DataEvent>();


    public List<DataGuessImg> list_guess = new List<DataGuessImg>();
    public List<DataRed> list_red = new List<DataRed>();
    // 人物
    public List<DataHero> list_hero = new List<DataHero>();
    public List<string> list_hero_type = new List<string>();
    public Dictionary<int, List<DataHero>> dic_heroArray = new Dictionary<int, List<DataHero>>();
    // 短暗语
    public List<DataDuanan> list_duanan = new List<DataDuanan>();

    /// <summary>
    /// Cursor into jsonNameList; InitNameList resets it to 0 so a second Init walks all seven names
    /// again.
    /// </summary>
    private int idx;
    private ArrayList jsonNameList;

    public void Init() {
        InitNameList();
        LoadConfigData();
        
    }

    /// <summary>
    /// Recurses once per file, so the seven names give seven nested calls; GetAllEvent runs only
    /// after the last file, once all three event lists are filled.
    /// </summary>
    private void LoadConfigData() {
        string fileName = (string)jsonNameList[idx];
        string filePath = Paths.CONFIG_FOLDER + fileName;
        string dataStr = NormalSingleton<LoadMgr>.Instance.LoadText(filePath).text;
        OnFileLoaded(fileName, dataStr);
        idx++;
        if (idx < jsonNameList.Count) {
            LoadConfigData();
        }
        else {
            GetAllEvent();
        }
    }

    private void InitNameList() {
        idx = 0;
        jsonNameList = new ArrayList();
        jsonNameList.Add("house");
        jsonNameList.Add("rank");
        jsonNameList.Add("red");
        jsonNameList.Add("hero");
        jsonNameList.Add("caitu");
        jsonNameList.Add("dianjiang");
        jsonNameList.Add("duanan");
    }
    
    private void OnFileLoaded(string fileName, string dataStr) {
        switch (fileName) {
            case "rank":
                list_rank = JsonConvert.DeserializeObject<List<DataEvent>>(dataStr);
                break;
            case "house":
                list_house = JsonConvert.DeserializeObject<List<DataEvent>>(dataStr);
                break;
            case "dianjiang":
                list_dianjiang = JsonConvert.DeserializeObject<List<DataEvent>>(dataStr);
                break;
            case "red":
                list_red = JsonConvert.DeserializeObject<List<DataRed>>(dataStr);
                break;
            case "hero":
                list_hero = JsonConvert.DeserializeObject<List<DataHero>>(dataStr);
                // list_hero_type collects each distinct typeName in first-seen order, and
                // dic_heroArray gathers heroes by their int type, keeping file order within each
                // group.
                for(int i = 0; i < list_hero.Count; i++) {
                    if (!list_hero_type.Contains(list_hero[i].typeName)) {
                        list_hero_type.Add(list_hero[i].typeName);
                    }
                    if (!dic_heroArray.ContainsKey(list_hero[i].type)) {
                        List<DataHero> heroArray = new List<DataHero>();
                        heroArray.Add(list_hero[i]);
                        dic_heroArray.Add(list_hero[i].type, heroArray);
                    }
                    else {
                        dic_heroArray[list_hero[i].type].Add(list_hero[i]);
                    }
                }
                break;
            case "caitu":
                list_guess = JsonConvert.DeserializeObject<List<DataGuessImg>>(dataStr);
                break;
            
            case "duanan":
                list_duanan = JsonConvert.DeserializeObject<List<DataDuanan>>(dataStr);
                Debug.Log(list_duanan[30].Idiom);
                break;
        }
    }

    public DataLevel GetLvData() {
        if (NormalSingleton<UserMgr>.Instance.GameLv >= GameConst.DESIGN_GAMELV) {
            NormalSingleton<UserMgr>.Instance.SetGameLv(GameConst.DESIGN_GAMELV);
        }
        // 一个关卡文件装100个数据
        string path = Paths.CONFIG_LV + NormalSingleton<UserMgr>.Instance.GameLv / 100;
        List<DataLevel> map = JsonConvert.DeserializeObject<List<DataLevel>>(NormalSingleton<LoadMgr>.Instance.LoadText(path).text);
        return map[NormalSingleton<UserMgr>.Instance.GameLv % 100];
    }
    public DataGuessImg GetGuessData(int lv = 0) {
        // Values of 300 and up are clamped to index 299, so a request for 450 returns entry 299.
        lv = lv >= 300? 299 : lv;
        return list_guess[lv];
    }

    public DataEvent GetNextEvent(DataEvent data) {
        if (data == null) return null;
        // IndexOf compares by reference, because DataEvent does not override Equals. The last
        // event returns null; an event not in the list gives -1 and so returns the first event.
        int idx = list_event.IndexOf(data);
        if (idx < list_event.Count - 1) {
            return ConfigDataMgr.Instance.list_event[idx + 1];
        }
        return null;
    }

    public string GetEventTypeName(int type) {
        // Any type other than 0 or 1, negatives included, gets the third name.
        if (type == 0)
            return "晋升";
        else if (type == 1)
            return "换房";
        else return "点将";
    }

    public string GetHeroTypeName(int type) {
        // Types 0 to 3 have their own names; every other value gets the fifth.
        if (type == 0)
            return "足智多谋";
        else if (type == 1)
            return "博学多才";
        else if (type == 2)
            return "能征善战";
        else if (type == 3)
            return "倾国倾城";
        else return "能工巧匠";
    }

    private void GetAllEvent() {
        list_event = new List<DataEvent>();
        list_event.AddRange(list_rank);
        list_event.AddRange(list_house);
        list_event.AddRange(list_dianjiang);
        // Sorts ascending by need. List.Sort is not stable, so when two events share a need, which
        // one dic_event keeps does not follow file order.
        list_event.Sort((data1, data2) => {
            if (data1.need > data2.need)  return 1;
            else if (data1.need < data2.need) return -1;
            else return 0;
        });
        for(int i = 0; i < list_event.Count; i++) {
            if (!dic_event.ContainsKey(list_event[i].need)) {
                dic_event.Add(list_event[i].need, list_event[i]);
            }
            else {
                Debug.LogWarning(string.Format("等级{0}已有事件:{1},当前事件{2}与之重复", list_event[i].need, dic_event[list_event[i].need].name, list_event[i].name));
            }
        }
        // The list is rebuilt from the dictionary, so it holds exactly one event per need;
        // duplicates were only logged as warnings.
        list_event = dic_event.Values.ToList();
    }
}
public class DataEvent
{
    public int index {
        get;
        set;
    }
    public string name {
        get;
        set;
    }
    /// <summary>
    /// The level threshold used for sorting and as the dic_event key.
    /// </summary>
    public int need {
        get;
        set;
    }

    /// <summary>
    /// 0 晋升， 1换房
    /// </summary>
    public int type {
        get;
        set;
    }
}
public class DataRed
{
    public int id {
        get;
        set;
    }
    public int min {
        get;
        set;
    }
    public int max {
        get;
        set;
    }
}
public class DataHero
{

    public int index {
        get;
        set;
    }

    /// <summary>
    /// The grouping key for dic_heroArray; typeName is collected separately into list_hero_type.
    /// </summary>
    public int type {
        get;
        set;
    }
    public string typeName {
        get;
        set;
    }
    public string name {
        get;
        set;
    }
    public string[] talk {
        get;
        set;
    }
}
public class DataGuessImg
{
    public int id {
        get;
        set;
    }
    public string question {
        get;
        set;
    }
    public string answer {
        get;
        set;
    }
}
public class DataDuanan
{
    public string ID {
        get;
        set;
    }
    public string Idiom {
        get;
        set;
    } 
    public string Source {
        get;
        set;
    }
    public string Expl {
        get;
        set;
    }
    private string[] array_pinyin;
    private string _pron = "";
    public string Pron {
        get {
            return _pron;
        }
        set {
            _pron = value;
            // Splits the pronunciation on single spaces. Until Pron is set, array_pinyin stays
            // null.
            array_pinyin = _pron.Split(' ');
        }
    }
    public string T {
        get;
        set;
    }
    public string F {
        get;
        set;
    }
    public string source {
        get;
        set;
    }
    /// <summary>
    /// The index must lie within the split result. For example, Pron "a b c" allows indexes 0 to 2.
    /// </summary>
    public string GetPinYin(int index) {
        return array_pinyin[index] + "";
    }
}
