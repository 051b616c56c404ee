/*
 * Draws a centered four-button navigation bar at the top of the screen on each GUI pass and loads
 * the matching scene when a button is clicked. On quit, it writes the static values held in
 * GUISettingss to PlayerPrefs and stores a window size for the next launch. If a Data.zip sits
 * beside the player data, it unpacks that archive over the install, using unzip on macOS or a
 * generated VBScript run through cscript on Windows.
 */
using UnityEngine;

[System.Serializable]
public class GUINavegation : MonoBehaviour
{
    
    public GUISkin skinleft;
    public GUISkin skincenter;
    public GUISkin skinright;
    public GUISkin skinalone;
    private bool fullresfix;
    
    public GUINavegation()
    {
    }

    public virtual void OnGUI()
    {
        string _x;
        // The first button reads "New Game" inside the scenes Game0 to Game4 and "Game" everywhere
        // else.
        if ((Application.loadedLevelName == "Game0" || Application.loadedLevelName == "Game1" || Application.loadedLevelName == "Game2" || Application.loadedLevelName == "Game3" || Application.loadedLevelName == "Game4"))
        {
            _x = "New Game";
        }
        else
        {
            _x = "Game";
        }
        GUI.skin = skinleft;
        // The four 80-wide buttons run from the screen center minus 160 to the center plus 160;
        // with Screen.width 400 they start at x 40, 120, 200 and 280. GUISettingss.selectionTable
        // picks the scene, so table 2 loads "Game2".
        if (GUI.Button(new Rect(Screen.width / 2 - 160, 0, 80f, 30f), _x)) {
            GUIAbout.coincharged=false;
            Application.LoadLevel("Game"+GUISettingss.selectionTable);
        }
        GUI.skin = skincenter;
        if (GUI.Button(new Rect(Screen.width / 2 - 80, 0, 80f, 30f), "Settings")) {
            Application.LoadLevel("Settings");
        }
        if (GUI.Button(new Rect(Screen.width / 2, 0, 80f, 30f), "Scores")) {
            Application.LoadLevel("Scores");
        }
        GUI.skin = skinright;
        if (GUI.Button(new Rect(Screen.width / 2 + 80, 0, 80f, 30f), "About")) {
            Application.LoadLevel("About");
        }
        // A one-cell SelectionGrid with index 0 is drawn over the current scene's button so that
        // button looks selected; its return value is ignored, so clicking it does nothing.
        GUI.skin = skincenter;
        if (Application.loadedLevelName == "Settings") {
            GUI.SelectionGrid(new Rect(Screen.width / 2 - 80, 0, 80f, 30f), 0, new string[] {"Settings"},1);
        }
        if (Application.loadedLevelName == "Scores") {
            GUI.SelectionGrid(new Rect(Screen.width / 2, 0, 80f, 30f), 0, new string[]{"Scores"},1);
        }
        GUI.skin = skinright;
        if (Application.loadedLevelName == "About") {
            GUI.SelectionGrid(new Rect(Screen.width / 2 + 80, 0, 80f, 30f), 0, new string[]{"About"},1);
        }
    }

    public virtual void Update()
    {
    }

    public virtual void OnApplicationQuit()
    {
        PlayerPrefs.SetFloat("VolumeFX", GUISettingss.volumeFX);
        PlayerPrefs.SetFloat("VolumeBG", GUISettingss.volumeBG);
        PlayerPrefs.SetInt("Players", GUISettingss.selectionPlayers);
        PlayerPrefs.SetInt("Table", GUISettingss.selectionTable);
        // PlayerPrefs has no bool type, so each flag is stored as 1 for true and 0 for false.
        PlayerPrefs.SetInt("MuteSound", (!GUISettingss.muteSound ? 0 : 1));
        PlayerPrefs.SetInt("DynamicCamera", (!GUISettingss.dynamicCamera ? 0 : 1));
        PlayerPrefs.SetInt("BigWindow", (!GUISettingss.bigWindow ? 0 : 1));
        PlayerPrefs.SetInt("TopCamera", (!GUISettingss.topCamera ? 0 : 1));
        PlayerPrefs.SetInt("FasterBall", (!GUISettingss.fasterBall ? 0 : 1));
        PlayerPrefs.SetInt("BallTrail", (!GUISettingss.ballTrail ? 0 : 1));
        PlayerPrefs.SetInt("ShowInstructions", (!GUISettingss.showInstructions ? 0 : 1));
        // Unity reads these keys for the window size. A small window is 400x600. A big window is
        // the desktop height minus 40, capped at 900, with width = height*6/9 in integer math:
        // 1080 gives 900x600, and 768 gives 728 high by 485 wide.
        if (!GUISettingss.bigWindow) {
            PlayerPrefs.SetInt("Screenmanager Resolution Height", 600);
            PlayerPrefs.SetInt("Screenmanager Resolution Width", 400);
        } 
        else if (Screen.currentResolution.height-40 > 900) {
            PlayerPrefs.SetInt("Screenmanager Resolution Height", 900);
            PlayerPrefs.SetInt("Screenmanager Resolution Width", 600);
        } 
        else {
            PlayerPrefs.SetInt("Screenmanager Resolution Height", Screen.currentResolution.height-40);
            PlayerPrefs.SetInt("Screenmanager Resolution Width", (Screen.currentResolution.height-40)*6/9);
        }
        //Actualization
        string shelloutput;
        // The paths here are relative to the working directory; unzip -o overwrites existing files
        // in Pinball.app/Contents, and the archive is removed afterwards.
        if (Application.platform == RuntimePlatform.OSXPlayer && System.IO.File.Exists("Pinball.app/Contents/Data.zip")) {
            shelloutput=Shell.shell("unzip","-od Pinball.app/Contents Pinball.app/Contents/Data.zip");
            System.IO.File.Delete("Pinball.app/Contents/Data.zip");
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer) {
            // Cutting the last 16 characters removes "/MacPinball_Data", which leaves the install
            // folder when the data folder has that name, as the paths below assume. The slashes
            // then become backslashes for the script.
            string _dataPath = Application.dataPath.Substring(0,Application.dataPath.Length-16);
            _dataPath = _dataPath.Replace("/","\\");
            string _pathToZipFile = _dataPath+"\\MacPinball_Data\\Data.zip";
            string _extractTemp = _dataPath+"\\MacPinball_Data\\Temp";
            string _path = Application.dataPath;
            if (System.IO.File.Exists(_path+"/Data.zip")) {
                // Any leftover script is removed so that CreateText starts from an empty file.
                if (System.IO.File.Exists(_path+"/Update.vbs")) System.IO.File.Delete(_path+"/Update.vbs");
                // The script unpacks the zip into a Temp folder through Shell.Application, copies
                // the contents into the install folder, then deletes Temp.
                System.IO.StreamWriter file = System.IO.File.CreateText("MacPinball_Data\\Update.vbs");
                file.WriteLine("pathToZipFile = \""+_pathToZipFile+"\"");
                file.WriteLine("extractTemp = \""+_extractTemp+"\"");
                file.WriteLine("extractTo = \""+_dataPath+"\"");
                file.WriteLine("Set oUnzipFSO = CreateObject(\"Scripting.FileSystemObject\")");
                file.WriteLine("If oUnzipFSO.FolderExists(extractTemp) Then");
                file.WriteLine("	oUnzipFSO.DeleteFolder(extractTemp)");
                file.WriteLine("End If");
                file.WriteLine("oUnzipFSO.CreateFolder(extractTemp)");
                file.WriteLine("Set objShell = CreateObject(\"Shell.Application\")");
                file.WriteLine("Set objSource = objShell.NameSpace(pathToZipFile).Items()");
                file.WriteLine("Set objTarget = objShell.NameSpace(extractTemp)");
                file.WriteLine("objTarget.CopyHere objSource");
                file.WriteLine("Set objSource = objShell.NameSpace(extractTemp).Items()");
                file.WriteLine("Set objTarget = objShell.NameSpace(extractTo)");
                // CopyHere flag 16 answers Yes to All, so existing files are overwritten without a
                // prompt.
                file.WriteLine("intOptions = 16");
                file.WriteLine("objTarget.CopyHere objSource, intOptions");
                file.WriteLine("oUnzipFSO.DeleteFolder(extractTemp)");
                file.Close();
                // Once cscript has run the script, both the zip and the script are deleted.
                shelloutput = Shell.shell("cscript.exe","MacPinball_Data\\Update.vbs");
                System.IO.File.Delete(_path+"/Data.zip");
                System.IO.File.Delete(_path+"/Update.vbs");
            }
        }
    }

    public virtual void Main()
    {
    }

}
