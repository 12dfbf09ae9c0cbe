/*
 * Draws a build label in the top-left corner when ShowBuildNumber is set. At start it reads the
 * version from the first line of AVBuildNumber.txt and a user name from the second line.
 */
using UnityEngine;
using System.IO;

namespace TorriRo
{
	public class BuildNumberDisplay : MonoBehaviour
	{
	    public bool ShowBuildNumber = false;
	    public bool ShowUserSuffix = false;
	
		[SerializeField] public string BuildDisplayString = string.Empty;
		private GUIStyle guiStyle;

		// Use this for initialization
		void Start ()
		{		
			guiStyle = new GUIStyle();
			guiStyle.normal.textColor = Color.white;
			// The font is 10 at a screen height of 480 pixels and scales with height: at 1080 it
			// is 22.5, which truncates to 22.
			float fontSize = 10.0f * (Screen.height / 480.0f);
			guiStyle.fontSize = (int)fontSize;

			string fileName = "AVBuildNumber.txt";

			if(File.Exists(fileName))
			{
				StreamReader sr = File.OpenText(fileName);
				if(sr != null)
				{
					string version = sr.ReadLine();
					string username = sr.ReadLine();
					SetBuildDisplayString(version, username);
					sr.Close();
				}
				
			}
		}

		public void SetBuildDisplayString(string displayString, string username = "")
		{
			BuildDisplayString = displayString;
		    // ReadLine returns null when the file has fewer lines, and concatenating null adds
		    // nothing, so only a trailing space remains.
		    if (ShowUserSuffix)
		    {
                BuildDisplayString += " " + username;
		    }

		}
		
		void OnGUI ()
		{
		    if (ShowBuildNumber)
		    {
                GUI.Label(new Rect(10, 10, 200, 20), BuildDisplayString, guiStyle);
		    }
		}
	}
}
