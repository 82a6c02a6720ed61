/*
 * Holds one mentor quote: its text and an IsPositive value. IsPositive is stored as a string
 * rather than a bool, so it is compared as text.
 */
using UnityEngine;

[DiagramInfo("MarketMadness")]
public class MentorQuoteViewModel : ViewModel
{
	public readonly P<string> _TextProperty = new P<string>();
	public readonly P<string> _IsPositiveProperty = new P<string>();

	public MentorQuoteViewModel()
	{
	}
	
	public virtual string Text { get { return _TextProperty.Value; } set { _TextProperty.Value = value; } }
	public virtual string IsPositive { get { return _IsPositiveProperty.Value; } set { _IsPositiveProperty.Value = value; } }
}
