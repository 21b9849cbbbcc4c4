/*
 * Holds one layout item read by LayoutXmlReader: type name, name, caption, X and Y position,
 * parent name, and three visibility and expansion flags.
 */
namespace QPulseWebServices.Core.Utils.FormLayout
{
    public class LayoutXmlStruct
    {
        public string TypeName { get; set; }
        
        public string Name { get; set; }
        
        public string Caption { get; set; }
        
        public int X { get; set; }
        
        public int Y { get; set; }
        
        public string ParentName { get; set; }
        
        public bool TextVisible { get; set; }
        
        public bool ExpandButtonVisible { get; set; }

        public bool Expanded { get; set; }
    }
}
