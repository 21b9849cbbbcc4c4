using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace QPulseWebServices.Core.Utils.FormLayout
{
    /// <summary>
    /// Reads the XtraSerializer layout XML into flat LayoutXmlStruct records, one per named layout
    /// item under the "Items" property.
    /// </summary>
    public class LayoutXmlReader
    {
        private const string C_LayoutVersion = "1.0";
        private const string C_LayoutApplicationName = "DataLayoutControl";

        /// <summary>
        /// Throws InvalidOccurrenceReportFormLayoutException when the root is not XtraSerializer
        /// with version "1.0" and application "DataLayoutControl". Returns null if no element named
        /// "Items" is found, and an empty list if "Items" holds no named items.
        /// </summary>
        public static System.Collections.Generic.List<LayoutXmlStruct> ParseXml (string layoutXml)
        {
            using (StringReader sr = new StringReader (layoutXml))
            {
                System.Collections.Generic.List<LayoutXmlStruct> layouts = null;

                XmlReaderSettings xmlSettings = new XmlReaderSettings ()
                {
                    IgnoreWhitespace = true
                };

                using (XmlReader xmlRead = XmlReader.Create (sr, xmlSettings))
                {
                    //first validate the version and application of the schema
                    ValidateXml (xmlRead);

                    // ValidateXml leaves the reader on an attribute of the root, so it has to be
                    // moved back to the element before Read can walk on.
                    xmlRead.MoveToElement ();

                    // read the contents
                    while (xmlRead.Read ())
                    {
                        // When an element has no "name" attribute the reader stays on the element,
                        // so Value is usually empty and the comparison fails.
                        xmlRead.MoveToAttribute ("name");
                        if (xmlRead.Value == "Items")
                        {
                            layouts = ProcessItems (xmlRead);
                            // Only the first "Items" element is processed.
                            break;
                        }
                    }
                    return layouts;
                }
            }
        }

        private static System.Collections.Generic.List<LayoutXmlStruct> ProcessItems (XmlReader reader)
        {
            System.Collections.Generic.List<LayoutXmlStruct> layouts = new System.Collections.Generic.List<LayoutXmlStruct> ();
            reader.MoveToElement ();

            XmlReader itemsElement = reader.ReadSubtree ();
            // Steps onto the "Items" element itself so that the next Read lands on its first
            // child.
            itemsElement.Read ();

            while (itemsElement.Read () && itemsElement.NodeType != XmlNodeType.EndElement)
            {
                // ReadSubtree confines ProcessLayoutItem to a single child, and closing that
                // subtree reader moves the outer reader past the child.
                LayoutXmlStruct lay = ProcessLayoutItem (itemsElement.ReadSubtree ());
                // Items with no "Name" property are dropped.
                if (!string.IsNullOrEmpty (lay.Name))
                {
                    layouts.Add (lay);
                }
            }

            itemsElement.Close ();
   
            return layouts;
        }

        private static LayoutXmlStruct ProcessLayoutItem (XmlReader itemTree)
        {
            LayoutXmlStruct lay = new LayoutXmlStruct ();

            while (itemTree.Read ())
            {
                //we want to ignore keys and record the data for the rest
                if (itemTree.GetAttribute ("iskey") == null)
                {
                    if (itemTree.MoveToAttribute ("name"))
                    {
                        // ReadElementValue moves to the element's text node, so the text of the
                        // named element becomes the property value.
                        UpdateLayoutField (itemTree.Value, ReadElementValue (itemTree), lay);
                    }
                }
            }

            itemTree.Close ();

            return lay;
        }

        private static string ReadElementValue (XmlReader reader)
        {
            reader.MoveToElement ();
            reader.Read ();

            return reader.Value;
        }

        /// <summary>
        /// Unknown property names are ignored. Convert.ToBoolean throws FormatException on text
        /// other than "True" or "False".
        /// </summary>
        private static void UpdateLayoutField (string propertyName, string propertyValue, LayoutXmlStruct layout)
        {
            switch (propertyName)
            {
                case "Name":
                    layout.Name = propertyValue;
                    //there is some bug in DataControlLayout file that sometimes corrpts the name
                    //with some extra gibberish. this is here to fix this problem. as for why things work fine when 
                    //you use the form designer (they dont show up gibberish at all) - im still not sure
                    //improvement: 30.10.10 - some names appear to be self generated and thus the limit has been increased to 32
                    if (layout.Name.Length > 32)
                    {
                        layout.Name = layout.Name.Substring (0, 32);
                    }
                    break;
                case "TypeName":
                    layout.TypeName = propertyValue;
                    break;
                case "Location":
                    // A Location without a parsable X=… Y=… form gives (0, 0).
                    Point p = ParseCoordinates (propertyValue);
                    layout.X = p.X;
                    layout.Y = p.Y;
                    break;
                case "Text":    //the raw data contains no mentions of "Caption". when reading via XmlReader - XtraTabPage gets Text attribute instead of Caption. Why?
                    layout.Caption = propertyValue;
                    break;
                case "TextVisible":
                    layout.TextVisible = Convert.ToBoolean (propertyValue);
                    break;
                case "ParentName":
                    layout.ParentName = propertyValue;
                    break;
                case "ExpandButtonVisible":
                    layout.ExpandButtonVisible = Convert.ToBoolean (propertyValue);
                    break;
                case "Expanded":
                    layout.Expanded = Convert.ToBoolean (propertyValue);
                    break;
            }
        }

        private static Point ParseCoordinates (string coords)
        {
            Point p = new Point ();
            // The groups capture an optional minus sign, so "{X=-5,Y=12}" becomes (-5, 12).
            string pattern = string.Format ("X=(?<{0}>-?[0-9]+).*Y=(?<{1}>-?[0-9]+)", "XCOORD", "YCOORD");
            Match m = Regex.Match (coords, pattern);

            if (m.Success)
            {
                int x;
                // If the number overflows int, TryParse sets the value to 0.
                Int32.TryParse (m.Groups["XCOORD"].Value, out x);
                p.X = x;

                int y;
                Int32.TryParse (m.Groups["YCOORD"].Value, out y);
                p.Y = y;
            }

            return p;
        }

        private static void ValidateXml (XmlReader reader)
        {
            bool valid;

            try
            {
                // MoveToContent steps over an XML declaration before the root element.
                reader.MoveToContent ();
                valid = (reader.Name == "XtraSerializer"); //application name

                // The check depends on attribute order: version must be the first attribute and
                // application the second.
                reader.MoveToNextAttribute ();
                valid &= (reader.Name == "version");    //version of schema

                valid &= (reader.HasValue && reader.Value == C_LayoutVersion);

                reader.MoveToNextAttribute ();
                valid &= (reader.Name == "application");

                valid &= (reader.HasValue && reader.Value == C_LayoutApplicationName);
            }
            catch (XmlException)
            {
                valid = false;
            }

            if (!valid)
            {
                throw new InvalidOccurrenceReportFormLayoutException ();
            }
        }
    }
}
