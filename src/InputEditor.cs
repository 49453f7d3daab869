/*
 * Appends text to InputStream.csv under Application.dataPath, creating the file if needed. Each
 * call opens, writes, flushes and closes the file, with an optional line break.
 */
using UnityEngine;
using System.IO;

public class InputEditor
{

	public InputEditor(){
	}

	public void write(string text , bool linefeed = true) {
		FileInfo inputFile = new FileInfo(Application.dataPath + "/InputStream.csv");
		StreamWriter writer = inputFile.AppendText();

		if(linefeed) {
            writer.WriteLine(text);
        } else {
            writer.Write(text);
        }

		writer.Flush();
		writer.Close();
	}
}
