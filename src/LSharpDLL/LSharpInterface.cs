/*
 * Init opens the local database and builds the config tables. It then picks the first scene from
 * the main role's guide step: step 0 and step 1 load the maps of tutorial sections 1 and 2, and
 * any other step loads the main city. Update and LateUpdate forward to SceneScriptManager. Quit,
 * asset completion and pay results become client events; the other hooks only log.
 */
using UnityEngine;

namespace LSharpDLL
{
    /// <summary>
    /// The game's entry, called by CSharpRoot once the assets are prepared, and its frame hooks,
    /// which run from the first frame on.
    /// </summary>
    public static class LSharpInterface
    {
        public static void Init()
        {
            DBVersionManager.OpenLocalDB();
            // ConfigManager.Instance has to exist before the mission table is read for the
            // tutorial maps below.
            ConfigManager.Instance = new ConfigManager();
            Debug.Log("LSharpInterface.Init, assets at " + GameConfig.GetAssetUrl() + ", charge type " + GameConfig.GetChargeType());
            int step = ServiceManager.ServiceScene.GetMainRole().GetUserGuideStep();
            if (step == 0)
            {
                // Step 0 loads the first tutorial fight, chapter 0 section 1, with its guide data
                // set up before the map loads.
                UserGuideController.getInstance().InitFirstFightData();
                SwitchLevel.LoadLevel(ConfigManager.Instance.MissionConfigClass.GetSubMissionData(0, 1).map);
                return;
            }
            // A player who left during the second tutorial fight starts it again, as the first one's end does.
            if (step == 1)
            {
                UserGuideController.getInstance().InitSecondFightData();
                SwitchLevel.LoadLevel(ConfigManager.Instance.MissionConfigClass.GetSubMissionData(0, 2).map);
                return;
            }
            // Any other step, including 2 or higher, opens the main city scene.
            SwitchLevel.LoadLevel("Main");
        }

        public static void Update()
        {
            SceneScriptManager.Update();
        }

        public static void LateUpdate()
        {
            SceneScriptManager.LateUpdate();
        }

        public static void Quit()
        {
            Debug.Log("LSharpInterface.Quit");
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_QuitGame", null);
        }

        /// <summary>
        /// The event name given by the caller is dispatched with a null argument.
        /// </summary>
        public static void AssetsLoadComplete(string callBackEvent)
        {
            IClientEventManager.ClientDispatcher.DispatchEvent(callBackEvent, null);
        }

        public static void OnLinkResult(int result)
        {
            DebugTool.Log("link result:" + result);
        }

        public static void ReceiveS2C(byte[] buff, int startIndex, int len)
        {
            DebugTool.Log("S2C bytes:" + len);
        }

        public static void FunctionType(int type, string param)
        {
            DebugTool.Log("function type:" + type + " " + param);
        }

        public static void PlayCallBack(string id)
        {
            // Listeners receive the pay id as the event argument.
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_PayCallBack", id);
        }
    }
}
