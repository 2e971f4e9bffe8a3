using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Opens the touch keyboard and mirrors its text into inputText, capped at maxLength.
/// </summary>
public class KeyboardInputScript : MonoBehaviour
{
	public int maxLength // The maximum input length
	{
		get;
		set;
	}
	
	public bool richText; // Is rich text enabled? (HTML for colored text, etc.)
	public string input = string.Empty;
	public int textLength =20;
	
	public bool digits = true; // allow digits?
	public bool specialCharacters = true; // allow symbols?
	
	TouchScreenKeyboard keyboard;
	
	public bool active_input;
	
	public bool password;
	
	Vector3 pos;
	
	bool typing;
	public Text inputText;
	Ray ray;
	RaycastHit hit;
	string password_text;
	
	void Start ()
	{
		// Sets the max allowed length (20) if richText is disabled (true).
		if (richText)
		{
			// With rich text the cap is 50; otherwise textLength, 20 by default.
			maxLength = 50;
		}
		else
		{
			maxLength = textLength;
		}
		
		pos = transform.position;
		
		// Hides the input because, by default, the onscreen keyboard shows
		// Up as soon as this is initialized. We hide it here, and show
		// It when necessary.
		TouchScreenKeyboard.hideInput = true;
		keyboard = null;
	}
	
	public void ActivateInput()
	{
		TouchScreenKeyboard.hideInput = false;
		// The current input is passed as the initial text, so editing resumes where it left off.
		keyboard = TouchScreenKeyboard.Open(input, TouchScreenKeyboardType.Default, false, false, false,false,input);
		// It was shown
		Debug.Log("fdsafA");
	}
	
	void Update()
	{
		// If the keyboard was visible...
		if (keyboard != null && keyboard.active == true)
		{
			// If the length is within the bounds, set
			// the text to the keyboard text and display as normal.
			if (keyboard.text.Length <= maxLength)
			{
				// Too-long text is cut back on the keyboard instead; input keeps its last accepted
				// value that frame and takes the shortened text on the next.
				input = keyboard.text;
			}
			// If the typed in text is larger than the max length...
			else
			{
				// ... set the display text to only the beginning, cut off at the maximum
				// text length.
				keyboard.text = keyboard.text.Substring(0, maxLength);
			}
			
			inputText.text = input;
			
		}
	}
}
