// The host's prefabs that the game loads by path and no file holds: the Misc/* singletons with their settings, the audio controller, the hero store's gacha items.
using System;
using GameServer;
using UnityEngine;

public static class Prefabs
{
	public const string AudioControllerPath = "Misc/AudioController";

	/// <summary>
	/// The server values are read inside the delegates, so each prefab gets them as they stand when
	/// it is built, not when it is registered.
	/// </summary>
	public static void Register(StandInServer server)
	{
		SceneKit.Prefab("Misc/MyApplication", delegate()
		{
			MyApplication app = SceneKit.New<MyApplication>(null, "MyApplication");
			NetworkManager net = app.gameObject.AddComponent<NetworkManager>();
			// The app and its UserInfoManager both hold this one NetworkManager.
			UserInfoManager users = SceneKit.Set(app.gameObject.AddComponent<UserInfoManager>(), "_networkManager", net);
			SceneKit.Set(app, "_networkManager", net);
			SceneKit.Set(app, "_userInfoManager", users);
			SceneKit.Set(app, "_myEventManager", app.gameObject.AddComponent<MyEventManager>());
			SceneKit.Set(app, "_audioControllerPath", AudioControllerPath);
			SceneKit.Set(app, "_bundleVersion", server.Version);
			// -1 has every bit set, so no log level is masked out.
			SceneKit.Set(app, "_logLevelMask", -1);
			app._hideDebug = false;
			SceneKit.Set(net, "_serverUrl", server.BaseUrl);
			SceneKit.Set(net, "_isEncryption", true);
			SceneKit.Set(net, "_encryptKey", server.EncryptKey);
			return app.gameObject;
		});
		SceneKit.Prefab(AudioControllerPath, () => SceneKit.New<AudioController>().gameObject);
		SceneKit.Prefab("Misc/NetworkMain", delegate()
		{
			NetworkMain main = SceneKit.New<NetworkMain>();
			main.m_UseTCPTest = true;
			// The TCP test endpoint is the loopback address at the server's TCP port.
			SceneKit.Set(main, "m_strTestIP", "127.0.0.1");
			return SceneKit.Set(main, "m_iTestPort", server.TcpPort).gameObject;
		});
		SceneKit.Prefab("Misc/AndroidMng", () => SceneKit.New<AndroidMng>().gameObject);
		SceneKit.Prefab("Misc/IABMng", () => SceneKit.New<IABMng>().gameObject);
		foreach (GatchaType gatcha in Enum.GetValues(typeof(GatchaType)))
		{
			// This is a copy made per iteration, so each delegate keeps its own type even if the
			// prefab is built after the loop has ended.
			GatchaType type = gatcha;
			// The path ends in the enum member's name.
			SceneKit.Prefab("RawResources/UI/Gatcha/Sprites/" + type, delegate()
			{
				MyUIGatchaUnitItem item = SceneKit.New<MyUIGatchaUnitItem>(null, type.ToString());
				item.gameObject.AddComponent<MyPoolObject>();
				return SceneKit.Set(item, "_gatchaType", type).gameObject;
			});
		}
	}
}
