/*
 * Special offer built from JSON that wraps an ItemsBundle read from the item node, plus a timer,
 * texts and a store id.
 */
using System;

public class SpecialItemsBundle 
{
    public SpecialItemsBundle()
    {
    }

    public SpecialItemsBundle(JSONNode BundleJSON)
    {
        this.item = new ItemsBundle(BundleJSON["item"]);
        this.timer = BundleJSON["timer"].AsInt;
        this.content = (string)BundleJSON["content"];
        this.Title = (string)BundleJSON["Title"];
        this.BtnText = (string)BundleJSON["BtnText"];
        GooglePlayId = (string) BundleJSON["GooglePlayId"];
        // Date records the local time of construction; the parameterless constructor leaves it at
        // DateTime.MinValue.
        this.Date = DateTime.Now;
    }
    public string GooglePlayId { get; set; }
    public ItemsBundle item { get; set; }
    public int timer { get; set; }
    public string Title { get; set; }
    public string content { get; set; }
    public DateTime Date { get; internal set; }
    public string BtnText { get; internal set; }
}
