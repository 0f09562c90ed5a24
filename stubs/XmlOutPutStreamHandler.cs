// Stand-in for com.utils.xml of the old C# port of Drew Noakes' metadata-extractor, which no
// registry serves: writes the metadata as the XML that MDExtractor's two DTDs describe.
using System.Collections.Generic;
using System.Text;
using com.drew.metadata;

namespace com.utils.xml
{
    public interface IOutPutTextStreamHandler
    {
        Metadata Metadata { set; }
        void StartTextStream(StringBuilder output, string[] header);
        void Normalize(StringBuilder output, string text, bool canonical);
        string AsText();
        void EndTextStream(StringBuilder output, string[] header);
    }

    /// <summary>
    /// The normal XML: directories with their name, tags with their type, label and description.
    /// The header is {encoding, standalone, nbFiles, dtdFile, encloseAttributeInCData}.
    /// </summary>
    public class XmlOutPutStreamHandler : IOutPutTextStreamHandler
    {
        private Metadata metadata;

        public Metadata Metadata
        {
            set { metadata = value; }
        }

        public void StartTextStream(StringBuilder output, string[] header)
        {
            output.AppendFormat("<?xml version=\"1.0\" encoding=\"{0}\"{1}?>", header[0], header[1] == null ? "" : " standalone=\"" + header[1] + "\"").AppendLine();
            output.AppendFormat("<!DOCTYPE metadataExtractor SYSTEM \"{0}\">", header[3]).AppendLine();
            output.AppendFormat("<metadataExtractor nbFile=\"{0}\">", header[2]).AppendLine();
        }

        public void EndTextStream(StringBuilder output, string[] header)
        {
            output.Append("</metadataExtractor>").AppendLine();
        }

        /// <summary>
        /// Appends the text with the XML special characters escaped; canonical also escapes line breaks.
        /// </summary>
        public void Normalize(StringBuilder output, string text, bool canonical)
        {
            foreach (char c in text ?? "")
            {
                switch (c)
                {
                    case '<': output.Append("&lt;"); break;
                    case '>': output.Append("&gt;"); break;
                    case '&': output.Append("&amp;"); break;
                    case '"': output.Append("&quot;"); break;
                    case '\r':
                    case '\n':
                        if (canonical)
                        {
                            output.AppendFormat("&#{0};", (int)c);
                            break;
                        }
                        output.Append(c);
                        break;
                    default:
                        // characters that XML 1.0 does not allow are left out
                        if (c >= ' ' || c == '\t')
                        {
                            output.Append(c);
                        }
                        break;
                }
            }
        }

        public string AsText()
        {
            StringBuilder output = new StringBuilder();
            using (IEnumerator<AbstractDirectory> directories = metadata.GetDirectoryIterator())
            {
                while (directories.MoveNext())
                {
                    AbstractDirectory directory = directories.Current;
                    output.Append("<directory name=\"");
                    Normalize(output, directory.GetName(), true);
                    output.Append('"');
                    AppendDirectoryAttributes(output, directory);
                    output.Append(">").AppendLine();
                    IEnumerator<Tag> tags = directory.GetTagIterator();
                    while (tags.MoveNext())
                    {
                        Tag tag = tags.Current;
                        output.AppendFormat("<tag type=\"{0}\"", tag.GetTagType());
                        AppendTagAttributes(output, tag);
                        output.Append("><tagLabel>");
                        Normalize(output, tag.GetTagName(), false);
                        output.Append("</tagLabel><tagDescription>");
                        Normalize(output, tag.GetDescription(), false);
                        output.Append("</tagDescription>");
                        AppendTagValue(output, tag);
                        output.Append("</tag>").AppendLine();
                    }
                    output.Append("</directory>").AppendLine();
                }
            }
            return output.ToString();
        }

        protected virtual void AppendDirectoryAttributes(StringBuilder output, AbstractDirectory directory)
        {
        }

        protected virtual void AppendTagAttributes(StringBuilder output, Tag tag)
        {
        }

        protected virtual void AppendTagValue(StringBuilder output, Tag tag)
        {
        }
    }

    /// <summary>
    /// The verbose XML: besides, the directory's class, the tag's type in hex and its value with the value's class.
    /// </summary>
    public class XmlNewOutPutStreamHandler : XmlOutPutStreamHandler
    {
        protected override void AppendDirectoryAttributes(StringBuilder output, AbstractDirectory directory)
        {
            output.Append(" class=\"");
            Normalize(output, directory.ToString(), true);
            output.Append('"');
        }

        protected override void AppendTagAttributes(StringBuilder output, Tag tag)
        {
            output.AppendFormat(" typeHex=\"0x{0:x4}\"", tag.GetTagType());
        }

        protected override void AppendTagValue(StringBuilder output, Tag tag)
        {
            object value = tag.GetTagValue();
            output.Append("<tagValue");
            if (value != null)
            {
                output.AppendFormat(" class=\"{0}\"", value.GetType().FullName);
            }
            output.Append('>');
            Normalize(output, ValueText(value), false);
            output.Append("</tagValue>");
        }

        private static string ValueText(object value)
        {
            System.Collections.IEnumerable items = value as System.Collections.IEnumerable;
            if (value == null || value is string || items == null)
            {
                return System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            List<string> texts = new List<string>();
            foreach (object item in items)
            {
                texts.Add(System.Convert.ToString(item, System.Globalization.CultureInfo.InvariantCulture));
            }
            return string.Join(" ", texts.ToArray());
        }
    }
}
