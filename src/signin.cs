/*
 * Builds one day cell of a sign-in grid from config and the main role's sign-in state. CreateSigin
 * binds the cell to its root and day number, then Init fills five reward slots from sign config
 * keys formed as day-slot, dims slots whose key the role already holds, and reads the role's VIP
 * level. setSignData works out which day of the current run it is from the first and last sign-in
 * weekdays and, when that equals this cell's day, marks and grants each unclaimed slot from 0 to
 * the VIP level. Clicking a slot's base opens the detail view for its reward.
 */
using UnityEngine;
using System.Collections.Generic;
//每日签到
public class signin : UIDragItem
{
    /// <summary>
    /// Day number this cell shows; it forms the first half of every sign key.
    /// </summary>
    int data;//日期
    int vip = 0;//vip等级
    Transform mVip;
    AsynTexture mIcon;
    UISprite mFrame;
    UISprite mFramebg;
    
    UILabel mNum;
    UILabel mDay;
    List<string> mSignList;//签到状态列表;
    SignData signdata;
    ItemsData itemdata;
    string sign;
    /// <summary>
    /// Day within the current run, worked out in setSignData and compared with data to decide
    /// whether this cell claims.
    /// </summary>
    int mTemp;
    string mFirstWeek;  //开始签到的第一天
    int mfirstweek;
    string mCurrWeek;   //最近一次签到
    int mcurrweek;
    string mTitle;  //查看详情的签到项

    public signin()
    {

    }
    public static signin CreateSigin(int _data,GameObject _root)
    {
        signin item = new signin();
        item.root = _root;
        item.data = _data;
        item.ds = _root.transform;
        // root and ds must be set before Init, which resolves every child path from ds.
        item.Init();
        return item;
    }

    private void Init()//初始化
    {
        mVip = ds.FindChild("content");
        mDay = ds.FindChild("content/day").GetComponent<UILabel>();
        
        mTemp = 1;
        
        mSignList = new List<string>();
        //设置当天的签到奖励
        mDay.text = string.Empty + data;
        // Slot i reads key data-i, so day 3 uses keys 3-0 to 3-4 and shows each reward's count.
        for (int i = 0; i < 5; i++)
        {
            sign = data + "-" + i;
            signdata = ConfigManager.Instance.SignConfigClass.GetSignData(sign);
            mIcon = ds.FindChild("content/" + i + "/on/icon").GetComponent<AsynTexture>();
            mFrame = ds.FindChild("content/" + i + "/on/kuang").GetComponent<UISprite>();
            mFramebg = ds.FindChild("content/" + i + "/on/kuangbg").GetComponent<UISprite>();
            // Items 1 and 2 use fixed icons with quality 3 frames, item 4000007 takes icon and
            // quality from OccConfig, and any other value is looked up in ItemsConfig.
            if (signdata.item == 1)//钻石
            {
                string path = "force/icons/item/gold";
                mIcon.SetData(path, Vector3.one);
                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(3);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(3);
            }else if(signdata.item == 2)//金币
            {
                string path1 = "force/icons/item/coin";
                mIcon.SetData(path1, Vector3.one);
                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(3);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(3);
            }else if(signdata.item == 4000007){//奖励雇员
                OccData _occdata = ConfigManager.Instance.OccConfigClass.GetOccData(signdata.item);
                mIcon.SetData(_occdata.icon, Vector3.one);
                int _quality = _occdata.quality;
                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(_quality);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(_quality);
            }
            else
            {
               
                itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(signdata.item);
                mIcon.SetData(itemdata.icon, Vector3.one);
                int quality = itemdata.quality;
                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(quality);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(quality);
            }
            mNum = ds.FindChild("content/" + i + "/on/num").GetComponent<UILabel>();
            mNum.text = signdata.num + string.Empty;
        }
        
         // The empty list made above is replaced by the role's list of marked sign keys.
         mSignList = ServiceManager.ServiceScene.GetMainRole().GetSign();

        for (int i = 0; i < 5; i++)
		{
            // A marked slot shows its off overlay over an on layer at half alpha.
            if (mSignList.Contains(data+"-"+i))
			{
                mVip.FindChild(i + "/off").gameObject.SetActive(true);
                mVip.FindChild(i + "/on").GetComponent<UIWidget>().alpha = 0.5f;
			}
		}

        // The VIP level must be read before setSignData, where it bounds which slots are claimed.
        vip = ServiceManager.ServiceScene.GetMainRole().GetVip();
        setSignData();
        RisEvemtListener();
    }

    void setSignData()                              //进行签到的处理
    {
        mFirstWeek = ServiceManager.ServiceScene.GetMainRole().GetFirstSign();    //开始签到的第一天
        // With no stored first weekday the run starts at 1; a name not matching a weekday leaves
        // mfirstweek unchanged, which is 0 on a new cell.
        if (mFirstWeek == string.Empty || mFirstWeek == null)
        {
            mfirstweek = 1;
        }
        else
        {
            ChangeFirstWeek(mFirstWeek);
        }
        // A missing last weekday also defaults to 1, so with neither stored mTemp is 1 and only
        // the day 1 cell claims.
        mCurrWeek = ServiceManager.ServiceScene.GetMainRole().GetLastSign();   //最近一次签到
        if (mCurrWeek == string.Empty || mCurrWeek == null)
        {
            mcurrweek = 1;
        }
        else
        {
            ChangeCurrWeek(mCurrWeek);
        }
        
        // Days are numbered from 1 within the run: first Wednesday (3) and last Friday (5) give 5
        // - 3 + 1 = 3.
        mTemp = mcurrweek - mfirstweek + 1;          //七天内所处的状态
        // A last weekday earlier than the first means the run crossed into the next week, so 7 is
        // added: first Friday (5), last Tuesday (2) gives 2 - 5 + 1 + 7 = 5.
        if (mfirstweek > mcurrweek)
        {
           mTemp += 7;
        
            #region
            mSignList = ServiceManager.ServiceScene.GetMainRole().GetSign();
            // Slots 0 to vip are considered, so VIP level 2 covers slots 0, 1 and 2.
            for (int i = 0; i <= vip; i++)
            {
                // Only the cell whose day equals mTemp claims, and keys already in the role's list
                // are skipped.
                if (!mSignList.Contains(mTemp + "-" + i)&& mTemp == data)
                {
                    mVip.FindChild(i + "/off").gameObject.SetActive(true);
                    mVip.FindChild(i + "/on").GetComponent<UIWidget>().alpha = 0.5f;
                    // The key is marked before its reward is granted and shown.
                    ServiceManager.ServiceScene.GetMainRole().MarkSign(mTemp + "-" + i);
                    AsynTexture aaa = ds.FindChild("content/" + i + "/on/icon").GetComponent<AsynTexture>();
                    sign = mTemp + "-" + i;
                    signdata = ConfigManager.Instance.SignConfigClass.GetSignData(sign);
                    //------公测自动加奖励
                    if (signdata.item == 1)//钻石
                    {
                        // Item 1 goes through the role's AddGold with the diamond text and item 2
                        // through AddCoin with the gold text, each adding num.
                        ServiceManager.ServiceScene.GetMainRole().AddGold(signdata.num);
                        string mName = TextItemManager.getInstance().GetText("diamond");
                        SigninController.getInstance().ShowSignEffect(aaa, mName);
                    }
                    else if (signdata.item == 2)//金币
                    {
                        ServiceManager.ServiceScene.GetMainRole().AddCoin(signdata.num);
                        string mName = TextItemManager.getInstance().GetText("gold");
                        SigninController.getInstance().ShowSignEffect(aaa, mName);
                    }
                    else if (signdata.item == 4000007)
                    {//奖励雇员
                        OccData _occdata = ConfigManager.Instance.OccConfigClass.GetOccData(signdata.item);
                        // The Occ branch grants by the Occ entry's id alone; num is not used.
                        ServiceManager.AddOcc(_occdata.id);
                        SigninController.getInstance().ShowSignEffect(aaa, _occdata.name);
                    }
                    else
                    {
                        itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(signdata.item);
                        SigninController.getInstance().ShowSignEffect(aaa, itemdata.name);
                        ServiceManager.AddItem(itemdata.id, signdata.num);
                    }
                    // After any claim every slot from 0 to vip is drawn as taken.
                    lateritween();
                }
            }
            #endregion
        }
        else
        {
            #region
            // Same claim as the wrapped case above, using mTemp with no week added.
            mSignList = ServiceManager.ServiceScene.GetMainRole().GetSign();
            for (int i = 0; i <= vip; i++)
            {
                if (!mSignList.Contains(mTemp + "-" + i) && mTemp == data)
                {
                    mVip.FindChild(i + "/off").gameObject.SetActive(true);
                    mVip.FindChild(i + "/on").GetComponent<UIWidget>().alpha = 0.5f;
                    ServiceManager.ServiceScene.GetMainRole().MarkSign(mTemp + "-" + i);
                    sign = mTemp + "-" + i;
                     AsynTexture aaa = ds.FindChild("content/" + i + "/on/icon").GetComponent<AsynTexture>();
                    signdata = ConfigManager.Instance.SignConfigClass.GetSignData(sign);
                    //------公测自动加奖励
                    if (signdata.item == 1)//钻石
                    {
                        ServiceManager.ServiceScene.GetMainRole().AddGold(signdata.num);
                        string mName = TextItemManager.getInstance().GetText("diamond");
                        SigninController.getInstance().ShowSignEffect(aaa, mName);
                    }
                    else if (signdata.item == 2)//金币
                    {
                        ServiceManager.ServiceScene.GetMainRole().AddCoin(signdata.num);
                        string mName = TextItemManager.getInstance().GetText("gold");
                        SigninController.getInstance().ShowSignEffect(aaa, mName);
                    }
                    else if (signdata.item == 4000007)
                    {//奖励雇员
                        OccData _occdata = ConfigManager.Instance.OccConfigClass.GetOccData(signdata.item);
                        ServiceManager.AddOcc(_occdata.id);
                        SigninController.getInstance().ShowSignEffect(aaa, _occdata.name);
                    }
                    else
                    {
                        itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(signdata.item);
                        SigninController.getInstance().ShowSignEffect(aaa, itemdata.name);
                        // Other items are granted by their ItemsData id with the slot's num.
                        ServiceManager.AddItem(itemdata.id, signdata.num);
                    }
                    lateritween();
                }
            }

            #endregion
        }
    }

    void lateritween()  
    {
        // ds is checked so a cell whose root has gone does nothing.
        if (ds == null)
        {
            return;
        }
        for (int i = 0; i <= vip; i++)
        {
           // The off overlay's scale is set back to one before it is shown.
           mVip.FindChild(i + "/off").gameObject.transform.localScale = Vector3.one;
           mVip.FindChild(i + "/off").gameObject.SetActive(true);
           mVip.FindChild(i + "/on").GetComponent<UIWidget>().alpha = 0.5f;
        }
    }

    private void RisEvemtListener()//事件监听
    {
        // Slot i's base node opens the detail for key data-i through OpenTitle0 to OpenTitle4.
        UIEventListener.Get(ds.FindChild("content/0/on/diceng").gameObject).onClick = OpenTitle0;//加入icon监听
        UIEventListener.Get(ds.FindChild("content/1/on/diceng").gameObject).onClick = OpenTitle1;
        UIEventListener.Get(ds.FindChild("content/2/on/diceng").gameObject).onClick = OpenTitle2;
        UIEventListener.Get(ds.FindChild("content/3/on/diceng").gameObject).onClick = OpenTitle3;
        UIEventListener.Get(ds.FindChild("content/4/on/diceng").gameObject).onClick = OpenTitle4;
    }

    private void RemoveListener()//事件移除
    {
        UIEventListener.Get(ds.FindChild("0/deceng").gameObject).onClick = null;
        UIEventListener.Get(ds.FindChild("1/deceng").gameObject).onClick = null;
        UIEventListener.Get(ds.FindChild("2/deceng").gameObject).onClick = null;
        UIEventListener.Get(ds.FindChild("3/deceng").gameObject).onClick = null;
        UIEventListener.Get(ds.FindChild("4/deceng").gameObject).onClick = null;
    }

    void OpenTitle0(GameObject go)//事件执行0
    {
        // Each handler sets mTitle to its slot's key, e.g. day 3 slot 0 gives 3-0, before Title
        // reads it.
        mTitle = data+"-"+0;
        Title();
    }

    void OpenTitle1(GameObject go)
    {
        mTitle = data + "-" + 1;
        Title();
    }

    void OpenTitle2(GameObject go)
    {
        mTitle = data + "-" + 2;
        Title();
    }

    void OpenTitle3(GameObject go)
    {
        mTitle = data + "-" + 3;
        Title();
    }

    void OpenTitle4(GameObject go)
    {
        mTitle = data + "-" + 4;
        Title();
    }

    void Title()
    {
         // Items 1 and 2 open the prop detail with types 3 and 2 and the reward count; item
         // 4000007 uses type 4 and passes the item id instead.
         SignData _signdata = ConfigManager.Instance.SignConfigClass.GetSignData(mTitle);
         if (_signdata.item == 1)//钻石
         {
             PropDetailController.getInstance().SetType(3);
             PropDetailController.getInstance().SetData(_signdata.num);
             PropDetailController.getInstance().InitUi();
         }
         else if (_signdata.item == 2)//金币
         {
             PropDetailController.getInstance().SetType(2);
             PropDetailController.getInstance().SetData(_signdata.num);
             PropDetailController.getInstance().InitUi();
         }
         else if (_signdata.item == 4000007)//雇员
         {
             PropDetailController.getInstance().SetType(4);
             PropDetailController.getInstance().SetData(_signdata.item);
             PropDetailController.getInstance().InitUi();
         }
         else
         {
             //调用道具详细信息
             ItemsData _itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(_signdata.item);
             // Other items open the equipment detail when their ItemsData type is 2, otherwise the
             // prop detail with type 1; both receive the item id.
             if (_itemdata.type == 2)//判断是不是装备类
             {
                 EquitmentDetailController.getInstance().SetType(4);
                 EquitmentDetailController.getInstance().SetData(_itemdata.id);
                 EquitmentDetailController.getInstance().InitUi();
             }
             else
             {
                 PropDetailController.getInstance().SetType(1);
                 PropDetailController.getInstance().SetData(_itemdata.id);
                 PropDetailController.getInstance().InitUi();
             }
         }
        
    }

    void ChangeCurrWeek(string flag)
    {
       // Maps an English weekday name to 1 for Monday up to 7 for Sunday; an unmatched or
       // differently cased name leaves mcurrweek unchanged.
       switch (flag)
        {
            case "Monday":
	             mcurrweek = 1;              
              break;
           case "Tuesday":
                 mcurrweek = 2;
              break;
            case "Wednesday":
                 mcurrweek = 3;
              break;
            case "Thursday":
                 mcurrweek = 4;
              break;
            case "Friday":
                 mcurrweek = 5;
              break;
            case "Saturday":
                 mcurrweek = 6;
              break;
            case "Sunday":
                 mcurrweek = 7;
              break;
        }
    }

    void ChangeFirstWeek(string flag)
    {
        // Same mapping as ChangeCurrWeek, written to mfirstweek.
        switch (flag)
        {
            case "Monday":
                mfirstweek = 1;
                break;
            case "Tuesday":
                mfirstweek = 2;
                break;
            case "Wednesday":
                mfirstweek = 3;
                break;
            case "Thursday":
                mfirstweek = 4;
                break;
            case "Friday":
                mfirstweek = 5;
                break;
            case "Saturday":
                mfirstweek = 6;
                break;
            case "Sunday":
                mfirstweek = 7;
                break;
        }

    }
}
