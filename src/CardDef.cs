using UnityEngine;
using System;

/// <summary>
/// Holds one card's data; styling from the atlas/stock combination overrides the text, symbol and
/// pattern set in Data.
/// </summary>
public class CardDefinition : MonoBehaviour {

	/// <summary>
	/// Card data. Various styling parameters, usually specified by the atlas/stock
	/// combination, which will take precedence over text/symbol/pattern styling
	/// information set here.
	/// </summary>
	public CardDef Data;
}

[Serializable]
public class CardDef {
	public CardAtlas Atlas;
	public CardStock Stock;
	public string Text;
	public string Symbol;
    public int Pattern;

    public string Image = null; // transition: optional
    public bool FullImage = false; // transition: optional

	/// <summary>
	/// Image and FullImage are not set here and stay null and false unless assigned afterwards.
	/// </summary>
	public CardDef(CardAtlas atlas, CardStock stock, string text, string symbol, int pattern) {
		Atlas = atlas;
		Stock = stock;
		Text = text;
		Symbol = symbol;
		Pattern = pattern;
	}
}
