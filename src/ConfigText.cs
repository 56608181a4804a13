/*
 * Word-wraps a TextMesh by rendering each added word and measuring its width, starting a new line
 * past maxSizeX; Start wraps the initial text if wrap is set.
 */
using UnityEngine;
using System;

public class ConfigText : MonoBehaviour 
{
		private TextMesh textMesh;
		public bool wrap;//should wrap
		public float maxSizeX;//max rendered width of a line

		void Awake()
		{
				textMesh = GetComponent<TextMesh>();
		}

		void Start () 
		{
				if(wrap)
						UpdateText(textMesh.text);
		}

		public void UpdateText(string newText)
		{
				string[] words = newText.Split(' ');//split text into words

				string newString = string.Empty;
				string placeHolder = string.Empty;

				foreach(string temp in words)
				{
						string tempPlace = placeHolder + ' ' + temp;
						textMesh.text = tempPlace;

						if(textMesh.GetComponent<Renderer>().bounds.size.x > maxSizeX)
						{
								newString += placeHolder + "\n";
								// The overflowing word starts the next line, even if it alone is
								// wider than maxSizeX.
								placeHolder = temp;
						}
						else
						{
								placeHolder = tempPlace;
						}
				}

				newString += placeHolder;
				// Drops the leading space that the first word gets from the empty placeHolder.
				textMesh.text = newString.Substring(1);
		}

}
