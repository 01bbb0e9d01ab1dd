namespace ElvaVia.IO
{
    /// <summary>
    /// A channel of a DevInfo_IO group.
    /// </summary>
    public interface iChInfo
    {
        bool IsVisible { get; set; }
        Item.IoType IoType { get; set; }
    }
}
