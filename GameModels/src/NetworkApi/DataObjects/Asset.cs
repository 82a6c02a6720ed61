/*
 * Asset record with an id, a title and an icon id, each settable only inside the class.
 */
namespace NetworkApi.DataObjects
{
    public class Asset
    {
        public string Id { get; private set; }
        public string Title { get; private set; }
        public int IconId { get; private set; }

    }
}
