using UnityEngine;
using System;
using System.Diagnostics;

[System.Serializable]
public class Shell : MonoBehaviour{

	public static Process shellp(string filename, string arguments){
		var process = new Process();		
		process.StartInfo.Arguments = arguments;
        process.StartInfo.CreateNoWindow = true;
        // UseShellExecute must be false for the standard streams to be redirected.
        process.StartInfo.UseShellExecute = false;
        process.StartInfo.RedirectStandardOutput = true;
        process.StartInfo.RedirectStandardInput = true;
        process.StartInfo.RedirectStandardError = true;
        process.StartInfo.FileName = filename;
        process.Start();
        return process;
	}

	/// <summary>
	/// Stderr is drained in the background and stdout is read to the end before waiting, so a
	/// full pipe cannot stall the child. The process is disposed once it has exited.
	/// </summary>
	public static string shell(string filename, string arguments) {
       using Process process = shellp(filename, arguments);
       process.BeginErrorReadLine();
       string output = process.StandardOutput.ReadToEnd();
       process.WaitForExit();
       return output;
   } 
}
