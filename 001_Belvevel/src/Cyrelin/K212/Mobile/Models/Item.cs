/*
 * Plain data model holding an item's identifier, text and description.
 */
namespace Cyrelin.K212.Mobile.Models
{
    public class Item
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
