/*
 * Turns the static GameVersion strings into enum values each time RecMode or EMode is read, so
 * changing those strings at runtime changes what the properties return.
 */
using Game.Sockets;
public class GameApkVersion {

	public static  eloadRecMode RecMode{ get { return GeteloadRecMode ();}}
	public static  eSeverMode EMode { get { return GetEMode ();}}
	static  eloadRecMode GeteloadRecMode(){ 
		
		// Only the exact string "RecPersistent" selects persistent loading. Any other value gives
		// RecStreaming.
		if (GameVersion.strRecMode == "RecPersistent") {
			return eloadRecMode.RecPersistent;
		}
		return eloadRecMode.RecStreaming;
	}
	static  eSeverMode GetEMode(){
		 
		// Case-sensitive exact matches. Each listed string returns the enum member with the same
		// name.
		switch (GameVersion.strEMode) {

		case "dev_pc":
			return eSeverMode.dev_pc;
		case "dev_test":
			return eSeverMode.dev_test;
		case "government_check":
			return eSeverMode.government_check;
		case "nortevex":
			return eSeverMode.nortevex;
		case "evvonex":
			return eSeverMode.evvonex;	
		case "nortevex_test":
			return eSeverMode.nortevex_test;
		case "nortevex_om_test":
			return eSeverMode.nortevex_om_test;
		case "nortevex_om":
			return eSeverMode.nortevex_om;
		case "nortevex_hf_test":
			return eSeverMode.nortevex_hf_test;
		case "nortevex_hf":
			return eSeverMode.nortevex_hf;
		// An unknown mode string falls back to nortevex.
		default:
			return eSeverMode.nortevex;
		}

	}
}

public class GameVersion
{
    /// <summary>
    /// With these defaults, RecMode is RecPersistent and EMode is nortevex_hf.
    /// </summary>
    public static string strRecMode = "RecPersistent";
    public static string strEMode = "nortevex_hf";
}
