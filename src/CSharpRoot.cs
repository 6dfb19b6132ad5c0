using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Reflection;
using CLRSharp;
using System.IO;
using Mono.Cecil.Pdb;
using Umeng;
using System.Xml;
using System.Xml.XPath;


public class IAPPropID
{
    public const string Coin_20000 = "001";
    public const string Coin_70000 = "002";
    public const string Coin_150000 = "003";
    public const string Coin_300000 = "004";
    public const string Coin_500000 = "005";
    public const string Gold_20 = "006";
    public const string Gold_70 = "007";
    public const string Gold_150 = "008";
    public const string Gold_300 = "009";
    public const string Gold_500 = "010";

    public const string VIP_1 = "011";
    public const string VIP_2 = "012";
    public const string VIP_3 = "013";
    public const string VIP_4 = "014";

    public const string Super_Skill = "015";    
    public const string Strong_Skill = "016";

    public const string Update_Charge = "017";
    public const string Win_Charge = "018";
    public const string Super_Charge = "019";
    public const string Relive_Charge = "020";
    public const string CoinGet_Charge = "021";
    public const string Suit_Charge = "022";
    public const string Lucky_Charge = "023";
    public const string SuperSkill_Charge = "024";
    public const string NewPlayer_Charge = "025";    
}

public class CSharpRoot : MonoBehaviour
{	
	private CLRSharp.CLRSharp_Environment env;
	
	private CLRSharp.ICLRType wantType;
	
	private CLRSharp.ThreadContext context;
	
	public static CSharpRoot Instance;
	
	public bool LSharpEnvInited = false;
	
	private bool mOnline;	
	
	public ResourcesUpdater mUpdater;
    private string URL_ANDROID = "Android";
    private string URL_SERVER_XML = "/unforce/UnforceAndroidXML.xml";
    private string URL_SERVER_RES = string.Empty;
    private string URL_SERVER_CONFIG = "https://data.example/cdn/DragonFighter/Config/Config.xml";

    #region LSharp Reflection Methods
    private IMethod method;
	
	private IMethod methodAssetsLoadComplete;	
	
	private IMethod methodUpdate;
	
	private IMethod methodFixedUpdate;
	
	private IMethod methodLateUpdate;
	
	private IMethod methodRecieveS2C;
	
	private IMethod methodLinkResult;
	
	private IMethod methodFunctionType;
	
	private IMethod methodQuit;

	private IMethod methodAllLoaded;

    private IMethod methodPayCallBack;
	
    #endregion
	#region UI
	private UILabel mUpdateLabel;	
	#endregion

    public bool LinkSuccessTag = false;
    public bool LinkFailedTag = false;

    private NetReceiver m_Receiver = null;

    private static System.Collections.Generic.Dictionary<string, int> ct;
	
    void OnApplicationQuit()
    {
		DBVersionManager.CloseLocalDB();
        LSharpDLL.LSharpInterface.Quit();		
    }
	///////////// SDK退出时 调用 进入后台调用
	public void SdkExit()
	{
		DXIGame.Exit();
	}

    void Awake()
    {
		Instance = this;
		Application.targetFrameRate = 45;
		Umeng.Analytics.StartWithAppKeyAndChannelId("UMENG_APP_KEY", "DXIGame");
		Umeng.Analytics.SetLogEnabled(false);

        DontDestroyOnLoad(this.gameObject);
        
        StartCoroutine(GetServerConfig());
    }

    IEnumerator DontCheckUpdate()
    {
        yield return new WaitForSeconds(0.3f);
        CheckUpdate(false);
    }

    /// <summary>
    /// 手动刷新
    /// </summary>
    public void SetCheckUpdate()
    {
        PlayerPrefs.SetInt("CheckUpdate", 1);
        Application.LoadLevel("LoadRes");
        StartServerConfig();
    }

    public void StartServerConfig()
    {
        StartCoroutine(GetServerConfig());
    }

    IEnumerator GetServerConfig()
    {
        Debug.Log("GetServerConfig");

        string url = URL_SERVER_CONFIG;
        url = ComTool.FormatTickUrl(url);
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            string content = www.text;
            XmlDocument xml = new XmlDocument();
            try
            {
                xml.LoadXml(content);
                XmlNode node = null;

                #region Sdk相关

                node = xml.SelectSingleNode("root/AssetUrl");
                GameConfig.SetAssetUrl(node.Attributes.GetNamedItem("id").Value);

                node = xml.SelectSingleNode("root/PlatKey");
                GameConfig.SetPlatKey(node.Attributes.GetNamedItem("id").Value);

                node = xml.SelectSingleNode("root/PlatSecret");
                GameConfig.SetPlatSecret(node.Attributes.GetNamedItem("id").Value);

                node = xml.SelectSingleNode("root/GameId");
                GameConfig.SetGameId(int.Parse(node.Attributes.GetNamedItem("id").Value));

                node = xml.SelectSingleNode("root/ChannelId");
                GameConfig.SetChannelId(node.Attributes.GetNamedItem("id").Value);

                node = xml.SelectSingleNode("root/ServerUrl");
                GameConfig.SetServerUrl(node.Attributes.GetNamedItem("id").Value);
				
				node = xml.SelectSingleNode("root/ChargeType");
                GameConfig.SetChargeType(int.Parse(node.Attributes.GetNamedItem("id").Value));
				
				node = xml.SelectSingleNode("root/ChargeNewUser");
                GameConfig.SetChargeNewUser(int.Parse(node.Attributes.GetNamedItem("id").Value));
				
				node = xml.SelectSingleNode("root/ChargeUpdate");
                GameConfig.SetChargeUpdate(int.Parse(node.Attributes.GetNamedItem("id").Value));
				
				node = xml.SelectSingleNode("root/ChargeWin");
                GameConfig.SetChargeWin(int.Parse(node.Attributes.GetNamedItem("id").Value));
				
				node = xml.SelectSingleNode("root/ChargeSuper");
                GameConfig.SetChargeSuper(int.Parse(node.Attributes.GetNamedItem("id").Value));
				
				node = xml.SelectSingleNode("root/ChargeRelive");
                GameConfig.SetChargeRelive(int.Parse(node.Attributes.GetNamedItem("id").Value));
				
				node = xml.SelectSingleNode("root/ChargeCoinOnline");
                GameConfig.SetChargeCoinOnline(int.Parse(node.Attributes.GetNamedItem("id").Value));

                node = xml.SelectSingleNode("root/ChargeSuit");
                GameConfig.SetChargeSuit(int.Parse(node.Attributes.GetNamedItem("id").Value));

                node = xml.SelectSingleNode("root/ChargeLucky");
                GameConfig.SetChargeLucky(int.Parse(node.Attributes.GetNamedItem("id").Value));

                node = xml.SelectSingleNode("root/ChargeSuperSkill");
                GameConfig.SetChargeSuperSkill(int.Parse(node.Attributes.GetNamedItem("id").Value));				

                #endregion

                URL_SERVER_RES = GameConfig.GetAssetUrl();

                StartCoroutine(GetUnforceConfig());

            }
            catch (Exception e)
            {
                Debug.LogError("xml format error:" + e.ToString());
                StartCoroutine(StartCheck());
            }

            www.Dispose();
            www = null;
        }
        else
        {
            Debug.LogError("Config www net error:" + www.error);
            StartCoroutine(StartCheck());
        }
    }

    IEnumerator GetUnforceConfig()
    {
        if (URL_SERVER_RES != string.Empty)
        {            
            string url = URL_SERVER_RES + URL_SERVER_XML;
            url = ComTool.FormatTickUrl(url);
            WWW wwwXML = new WWW(url);
            yield return wwwXML;
            if (wwwXML.error == null)
            {
                string content = wwwXML.text;
                XmlDocument xml = new XmlDocument();
                try
                {
                    xml.LoadXml(content);                    
                    DBVersionManager.SetServerXML(xml);
                    AysnResManager.Instance.SetResUrl(URL_SERVER_RES);
                    StartCoroutine(StartCheck());
                }
                catch (Exception e)
                {
                    Debug.LogError("unforce xml format error:" + e.ToString());
                    StartCoroutine(StartCheck());
                }

                wwwXML.Dispose();
                wwwXML = null;
            }
            else
            {
                Debug.LogError("DB www net error");
                yield return new WaitForSeconds(3.0f);
                StartCoroutine(GetUnforceConfig());
            }
        }
    }

    void InitLSharpEnv(byte[] dllBytes, byte[] pdbBytes)
    {
        Debug.LogError("InitLSharpEnv...");
        env = new CLRSharp.CLRSharp_Environment(new Logger());
       
        MemoryStream ms = new MemoryStream(dllBytes);
        bool releaseMode = false;
        
#if UNITY_EDITOR
        releaseMode = false;
#else
        releaseMode = true;
#endif
        
        if(releaseMode)        
        {
            byte[] readBytes = ms.ToArray();
            Assembly assembly = Assembly.Load(readBytes);            
            env.AddSerachAssembly(assembly);
        }
        else
        {
            MemoryStream ms2 = new MemoryStream(pdbBytes);
            env.LoadModule(ms, ms2, new PdbReaderProvider());          
        }

        Debug.LogError("LoadModule LSharpDll.dll done.");

        context = new CLRSharp.ThreadContext(env);

        Debug.LogError("Create ThreadContext for L#.");

        wantType = env.GetType("LSharpDLL.LSharpInterface");
        Debug.LogError("GetType:" + wantType.Name);

        try
        {
		    OnInit();

        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
		
		LSharpEnvInited = true;
    }
		
	IEnumerator StartCheck()
	{		
        Debug.Log("StartCheck");
		yield return new WaitForSeconds(0.3f);//防止卡加载界面显黑
        CheckUpdate(false);
	}

	void MovingRes()
	{
	}

	void MoveResFinished()
	{
		DebugTool.Log("MoveResFinished");
		mUpdater.SetResServerUrl(URL_SERVER_RES + URL_ANDROID);//IOS/Android
		mUpdater.CheckUpdateEvent += new CheckUpdateDelegate(CheckUpdate);
		mUpdater.OnUpdatingEvent += new UpdateStateDelegate(Updating);
		mUpdater.CheckUpdater();
	}
	
	void CheckUpdate(bool isNeedUpdate)
	{
		DebugTool.Log("isNeedUpdate:" + isNeedUpdate);
		if(!isNeedUpdate)
		{
			IResManager.Instance.Prepare(OnAssetsPrepareComplete, OnAssetsLoadComplete);

		}
		else
		{
			Debug.Log("Size:"+ mUpdater.UpdateTotalSize + " Num:" + mUpdater.UpdateTotalNumber);
			mUpdater.StartUpdate();
		}
	}

	void Updating()
	{
		if(mUpdateLabel == null)
		{
			mUpdateLabel = GameObject.Find("UI Root/Label").GetComponent<UILabel>();
		}
		mUpdateLabel.text = "Size:" + mUpdater.UpdatedSize + " TotalSize:" + mUpdater.UpdateTotalSize 
							+ "Number " + mUpdater.UpdatedNumber + " TotalNum" + mUpdater.UpdateTotalNumber; 
	}

	void OnInit()
    {
        InitInterface();
    }

    void InitInterface()
    {
        LSharpDLL.LSharpInterface.Init();
    }

    void Update()
    {
        LSharpDLL.LSharpInterface.Update();

        if (Input.GetKey(KeyCode.Escape))
        {
            LSharpDLL.LSharpInterface.Quit();
        }
        if (LinkSuccessTag)
        {
            LinkSuccessTag = false;
            OnLinkResult(1);
        }
        if (LinkFailedTag)
        {
            LinkFailedTag = false;
            OnLinkResult(0);
        }

    }

    void FixedUpdate()
    {

    }

    void LateUpdate()
    {
        LSharpDLL.LSharpInterface.LateUpdate();
    }

	void OnAssetsPrepareComplete()
	{		
		LSharpDLL.LSharpInterface.Init();

	}

	void OnAssetsLoadComplete(string callBackEvent)
	{
		LSharpDLL.LSharpInterface.AssetsLoadComplete(callBackEvent);
		DBVersionManager.OpenLocalDB();
	}

    void OnLinkResult(int result)
    {
        LSharpDLL.LSharpInterface.OnLinkResult(result);
    }

    public void ReceiveS2C(byte[] buff, int startIndex, int len)
    {
        LSharpDLL.LSharpInterface.ReceiveS2C(buff, startIndex, len);
    }

    public void FunctionType(int type, string param)
    {
        LSharpDLL.LSharpInterface.FunctionType(type, param);
    }

    public void RegTypes()
    {
         
        env.GetType(typeof(System.Collections.Generic.List<int>));
        env.GetType(typeof(System.Collections.Generic.List<string>));
        env.GetType(typeof(System.Collections.Generic.List<Vector2>));
        env.GetType(typeof(System.Collections.Generic.List<Vector3>));        
        env.GetType(typeof(System.Collections.Generic.List<GameObject>));        
		env.GetType(typeof(System.Collections.Generic.List<System.Object>));        
        env.GetType(typeof(BetterList<byte>));
        env.GetType(typeof(Action<System.Object>));        
        env.GetType(typeof(System.Collections.Generic.List<Action<System.Object>>));
        env.GetType(typeof(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Action<System.Object>>>));		
        env.GetType(typeof(System.Collections.Generic.Dictionary<string, string>));
        env.GetType(typeof(System.Collections.Generic.Dictionary<string, System.Object>));
        env.GetType(typeof(System.Collections.Generic.Dictionary<int, System.Object>));        
        env.GetType(typeof(System.Collections.Generic.Dictionary<string, GameObject>));
		CLRSharp.Delegate_Binder.RegBind(typeof(UIEventListener.VoidDelegate), new CLRSharp.Delegate_BindTool<GameObject>());
		CLRSharp.Delegate_Binder.RegBind(typeof(GameObjectDelegate), new CLRSharp.Delegate_BindTool<GameObject>());
		CLRSharp.Delegate_Binder.RegBind(typeof(VoidDelegate), new CLRSharp.Delegate_BindTool());
        CLRSharp.Delegate_Binder.RegBind(typeof(StringDelegate), new CLRSharp.Delegate_BindTool<string>());
        CLRSharp.Delegate_Binder.RegBind(typeof(ObjectDelegate), new CLRSharp.Delegate_BindTool<System.Object>());
        CLRSharp.Delegate_Binder.RegBind(typeof(StringObjDelegate), new CLRSharp.Delegate_BindTool<string, System.Object>());        
        CLRSharp.Delegate_Binder.RegBind(typeof(Action<System.Object>), new CLRSharp.Delegate_BindTool<System.Object>());
    }

    public void SetLinkState(int result)
    {
        if (result == 1)
        {
            LinkSuccessTag = true;
        }
        else
        {
            LinkFailedTag = true;
        }
    }

    public class Logger : CLRSharp.ICLRSharp_Logger
    {

        public void Log(string str)
        {
            Debug.Log(str);
        }
        public void Log_Error(string str)
        {
            Debug.LogError(str);
        }
        public void Log_Warning(string str)
        {
            Debug.LogWarning(str);
        }

    }

    private void DoNetBuffer()
    {
        List<SocketBuffData> a = CSharpInterface.mCNetLink.GetBuffers();
        if (a == null)
        {
            return;
        }

        if (a.Count > 0)
        {
            SocketBuffData sbuff = a[0];
            byte[] buff = sbuff.buffer;

            a.RemoveAt(0);
            m_Receiver.OnGetStream(buff, 0, sbuff.len);
        }
    }

    #region Umeng
    public void ProfileSignIn(string userid)
    { 
		Umeng.GA.ProfileSignIn(userid);
    }

    public void ProfileSignOff()
    { 
		Umeng.GA.ProfileSignOff();
    }

    public void SetUserLevel(int maxLevel)
    { 
		Umeng.GA.SetUserLevel(maxLevel);
    }

    public void StartLevel(string level)
    {
		Umeng.GA.StartLevel( level);
    }

    public void FinishLevel(string level)
    {
		Umeng.GA.FinishLevel(level);
    }

    public void FailLevel(string level)
    {
		Umeng.GA.FailLevel(level);
    }	

    public void UseItem(string item, int amount, double price)
    {
		Umeng.GA.Use(item, amount, price);
    }

    public void BuyItem(string item, int amount, double price)
    {
		Umeng.GA.Buy( item,  amount,  price);
    }

    public void BonusCoin(double coin)
    {		
		Umeng.GA.Bonus(coin, Umeng.GA.BonusSource.Wanjiazengsong);
    }

    public void BonusDiamond(int diamond)
    {
		Umeng.GA.Bonus("diamond",diamond, 10, Umeng.GA.BonusSource.Wanjiazengsong);
    }

	#region IAP

	public void PayCallBack(string id)
	{
        Time.timeScale = 1;
		LSharpDLL.LSharpInterface.PlayCallBack(id);
        switch (id)
        {
            case IAPPropID.Coin_20000:
                Umeng.GA.Pay(2, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 2);
                break;
            case IAPPropID.Coin_70000:
                Umeng.GA.Pay(6, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 6); 
                break;
            case IAPPropID.Coin_150000:
                Umeng.GA.Pay(12, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 12);
				break;
            case IAPPropID.Coin_300000:
                Umeng.GA.Pay(20, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 20);
				break;
            case IAPPropID.Coin_500000:
                Umeng.GA.Pay(30, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 30);
                break;
            case IAPPropID.Gold_20:
                Umeng.GA.Pay(2, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 2);
				break;
            case IAPPropID.Gold_70:
                Umeng.GA.Pay(6, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 6);
                break;
            case IAPPropID.Gold_150:
                Umeng.GA.Pay(12, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy( id, 1, 12);
				break;
            case IAPPropID.Gold_300:
                Umeng.GA.Pay(20, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 20);
				break;
            case IAPPropID.Gold_500:
                Umeng.GA.Pay(30, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 30);
                break;
            case IAPPropID.VIP_1:
                Umeng.GA.Pay(6, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 6);
				break;
            case IAPPropID.VIP_2:
                Umeng.GA.Pay(10, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 10);
				break;
            case IAPPropID.VIP_3:
                Umeng.GA.Pay(20, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 20);
				break;
            case IAPPropID.VIP_4:
                Umeng.GA.Pay(30, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 30);
                break;
            case IAPPropID.Super_Skill:
                Umeng.GA.Pay(2, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 2);
				break;
            case IAPPropID.Strong_Skill:
                Umeng.GA.Pay(1, Umeng.GA.PaySource.DianXin, id, 1, 1);
                Umeng.GA.Buy(id, 1, 2);
				break;
            case IAPPropID.NewPlayer_Charge:
                Umeng.GA.Pay(0.1, Umeng.GA.PaySource.DianXin, id, 1, 1);
		        Umeng.GA.Buy(id, 1, 0.1);
        		break;
            case IAPPropID.Update_Charge:
                Umeng.GA.Pay(20, Umeng.GA.PaySource.DianXin, id, 1, 1);
		        Umeng.GA.Buy(id, 1, 20);
        		break;
            case IAPPropID.Win_Charge:
                Umeng.GA.Pay(10, Umeng.GA.PaySource.DianXin, id, 1, 1);
		        Umeng.GA.Buy(id, 1, 10);
				break;
            case IAPPropID.Super_Charge:
                Umeng.GA.Pay(30, Umeng.GA.PaySource.DianXin, id, 1, 1);
		        Umeng.GA.Buy(id, 1, 30);
				break;
            case IAPPropID.Relive_Charge:
                Umeng.GA.Pay(2, Umeng.GA.PaySource.DianXin, id, 1, 1);
		        Umeng.GA.Buy(id, 1, 2);
				break;
            case IAPPropID.CoinGet_Charge:
                Umeng.GA.Pay(20, Umeng.GA.PaySource.DianXin, id, 1, 1);
		        Umeng.GA.Buy(id, 1, 20);
				break;
            case IAPPropID.Suit_Charge:
                Umeng.GA.Pay(30, Umeng.GA.PaySource.DianXin, id, 1, 1);
		        Umeng.GA.Buy(id, 1, 30);
				break;
            case IAPPropID.Lucky_Charge:
                Umeng.GA.Pay(1, Umeng.GA.PaySource.DianXin, id, 1, 1);
		        Umeng.GA.Buy(id, 1, 1);
				break;
            case IAPPropID.SuperSkill_Charge:
                Umeng.GA.Pay(6, Umeng.GA.PaySource.DianXin, id, 1, 1);
		        Umeng.GA.Buy(id, 1, 6);
				break;
            case "-1":
				break;			
		}
	}	
	#endregion

    #endregion
}
