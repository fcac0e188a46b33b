using UnityEngine;

/// <summary>
/// Attaching this script to a label will make it gradually scroll its text over time.
/// </summary>
[AddComponentMenu("NGUI/Examples/Typewriter Effect - renbevia")]
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect_renbevia : MonoBehaviour
{
	public int charsPerSecond = 40;

	UILabel mLabel;
	public string mText;
	int mOffset = 0;
	float mNextChar = 0f;

	void Awake()
	{
		if( mLabel == null )
		{
			mLabel = GetComponent<UILabel>();
			// Encoding and symbols are off so partial substrings never show half-parsed colour
			// tags or emoticons.
			mLabel.supportEncoding		= false;
			mLabel.symbolStyle			= NGUIText.SymbolStyle.None;
			mLabel.text					= string.Empty;
		}
	}

	void Update ()
	{
		// Fill the remaining characters
		if (mOffset < mText.Length)
		{
			if (mNextChar <= RealTime.time)
			{
				// Clamps to at least one so the delay below never divides by zero.
				charsPerSecond = Mathf.Max(1, charsPerSecond);

				// Delay = the time it takes to type out one character
				float delay = 1f / charsPerSecond;

				// If last character is a punctuation... wait longer
				char c = mText[mOffset];
				// At 40 chars per second the delay is 0.025 s, or 0.1 s after a full stop,
				// newline, "!" or "?".
				if (c == '.' || c == '\n' || c == '!' || c == '?') delay *= 4f;

				// Set the timer for the next character
				mNextChar = RealTime.time + delay;

				// Get the next character
				mLabel.text = mText.Substring(0, ++mOffset);
			}
		}
		else
		{
			// Destroy this script as it's no longer needed
			Destroy(this);
		}
	}
}
