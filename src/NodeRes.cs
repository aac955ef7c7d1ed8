/*
 * A resource bar shows energy, coin and red balance from UserMgr, plus a countdown to the next
 * energy point. Awake caches the text fields, wires the clicks and subscribes to change events.
 * OnEnable refreshes every value, and Start polls RefreshTextEnergy once a second so the countdown
 * ticks without any event. The energy node opens the add-energy view and the red node opens the
 * wallet. OnDestroy unsubscribes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class NodeRes : UIUtilBase
{
    private Text text_energyCount;
    private Text text_energyFullTime;
    private Text text_coin;
    private Text text_red;

    private float timer_energy = 0;
    private int timer_energy_next;

    #region 初始化

    void Awake()
    {
        InitUI();
        InitBtn();
        RegisterEvent();
    }

    void Start()
    {
        // A delay of 0 runs the refresh at once, then every second.
        InvokeRepeating("RefreshTextEnergy",0,1f);
    }

    void InitUI()
    {
        text_energyCount = Util.Get("node_energy/text_energyCount").Text;
        text_energyFullTime = Util.Get("node_energy/text_energyTime").Text;

        text_coin = Util.Get("node_coin/text_coinCount").Text;

        text_red = Util.Get("node_red/text_redCount").Text;
    }

    void InitBtn()
    {
        Util.Get("node_energy").AddListener(ClickAddEnergy);
        Util.Get("node_red").AddListener(ClickWallet);
    }

    void OnEnable()
    {
        // Runs after Awake, so the cached text fields already exist when the values are written.
        RefreshResShow();
    }

    #endregion

    #region 事件投递

    public void RegisterEvent()
    {
        EventCenter.AddListener(EventType.ChangeCoin, ChangeCoin);
        EventCenter.AddListener(EventType.ChangeEnergy, ChangeEnergy);
        EventCenter.AddListener(EventType.ChangeRed, ChangeRed);
    }

    public void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.ChangeCoin, ChangeCoin);
        EventCenter.RemoveListener(EventType.ChangeEnergy, ChangeEnergy);
        EventCenter.RemoveListener(EventType.ChangeRed, ChangeRed);
    }
    #endregion

    #region 刷新显示
    void RefreshResShow()
    {
        ChangeCoin();
        ChangeRed();
        ChangeEnergy();
    }

    private void ChangeCoin()
    {
        text_coin.text = NormalSingleton<UserMgr>.Instance.Coin.ToString();

    }

    private void ChangeRed()
    {
        // Red is stored in hundredths, so 250 shows "2.5元".
        text_red.text = NormalSingleton<UserMgr>.Instance.Red/ 100f+"元";
    }

    private void ChangeEnergy()
    {
        RefreshTextEnergy();
    }

    void RefreshTextEnergy()
    {
        // The remaining time is taken as whole seconds; for example, 125 s gives 2 minutes and 5
        // seconds, rendered below as "02:05".
        TimeSpan ts = new TimeSpan(0, 0, Convert.ToInt32(NormalSingleton<UserMgr>.Instance.NextEnergyNeedTime));
        if (ts.TotalSeconds > 0)
        {
            // Minutes and Seconds are zero-padded to two digits; TimeSpan.Minutes is only the
            // minute component within the hour.
            text_energyFullTime.text = (ts.Minutes < 10 ? "0"+ts.Minutes : ts.Minutes.ToString()) + ":" +  (ts.Seconds < 10 ? "0"+ts.Seconds : ts.Seconds.ToString());
        }
        else
        {
            // Zero or negative remaining time shows the "full" label.
            text_energyFullTime.text = "已满";
        }
        text_energyCount.text = NormalSingleton<UserMgr>.Instance.Energy.ToString();
    }
    #endregion

    #region 点击监听
    void ClickAddEnergy()
    {
        Debug.Log("点击增加体力");
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_ADDENERGY, 1, false, null);
    }

    void ClickWallet()
    {
        Debug.Log("点击奖励金");
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_WALLET, 0, false, null);
    }
    #endregion

    void OnDestroy()
    {
        RemoveEvent();
    }
}
