// Stand-in for the platform's dropdown item, which is not here: a list item with its depth.
namespace SuperMap.RealEstate.Web.UI.WebControls
{
    public class ListItemEx
    {
        public string Text { get; set; }

        public string Value { get; set; }

        public int Level { get; set; }
    }
}
