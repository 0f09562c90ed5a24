/*
 * Reads the metadata of one JPEG file and exposes it by directory. Load parses the file and
 * indexes each metadata directory under its ToString text. The accessors look directories up by
 * that key to list tags, read IPTC tag 537 as keywords, or render the loaded metadata as XML
 * through one of two output handlers. All of them read the state left by the last successful Load,
 * and a failed Load keeps the previous file's data. Missing directories or tags yield empty
 * results rather than errors.
 */
using com.drew.imaging.jpg;
using com.drew.metadata;
using com.drew.metadata.exif;
using com.utils.xml;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace ZenroNo
	{
	class MDExtractor
		{
		/// <summary>
		/// Lookups with these names match only when a directory's ToString returns exactly this
		/// text, since the keys are built that way in Load.
		/// </summary>
		private static string dirIPTC= @"com.drew.metadata.iptc.IptcDirectory";
		private static string dirJPEG= @"com.drew.metadata.jpeg.JpegDirectory";
		private static string dirEXIF= @"com.drew.metadata.exif.ExifDirectory";

		/// <summary>
		/// A sorted map, so DirectoryNames returns the keys in sorted order rather than in file
		/// order.
		/// </summary>
		private SortedDictionary<string, AbstractDirectory> curMetaDirs = new SortedDictionary<string, AbstractDirectory>();
		private Metadata curMetaData;
		private string curFilename;

		public void Load(string filename)
			{
			try
				{
				curMetaData= JpegMetadataReader.ReadMetadata(new FileInfo(filename));
				}
			catch // don't care about the exceptio itself
				{
				// On any read failure the method returns before touching curMetaDirs or
				// curFilename, so the previous file's state stays in place.
				return;
				}
			// A fresh map replaces the old one so that directories of a previous file do not
			// linger. Add throws if two directories share the same ToString text.
			curMetaDirs = new SortedDictionary<string, AbstractDirectory>();
			using (IEnumerator<AbstractDirectory> iterator = curMetaData.GetDirectoryIterator())
				{
				while (iterator.MoveNext())
					{
					AbstractDirectory directory = iterator.Current;
					
					curMetaDirs.Add(directory.ToString(), directory);
					}
				}
			
			curFilename = filename;
			}

		public string[] DirectoryNames
			{
			get {return new List<string>(curMetaDirs.Keys).ToArray();}
			}

		private AbstractDirectory GetMetaDirectory(string dirName)
			{
			return curMetaDirs.ContainsKey(dirName) ? curMetaDirs[dirName] : null;
			}

		private string GetString(string dirName, int aTagType)
			{
			string value = null;
			AbstractDirectory directory = GetMetaDirectory(dirName);
			if (directory != null)
				{
				if (directory.ContainsTag(aTagType))
					{
					try
						{
						value = directory.GetString(aTagType);
						}
					catch
						{
						value = null;
						}
					}
				}
			// An empty string stands for a missing directory, a missing tag, or a tag that could
			// not be read as text.
			return value == null ? "" : value;
			}

		private string[] GetStringArray(string dirName, int aTagType)
			{
			string[] value = null;
			AbstractDirectory directory = GetMetaDirectory(dirName);
			if (directory != null)
				{
				if (directory.ContainsTag(aTagType))
					{
					try
						{
						value = directory.GetStringArray(aTagType);
						}
					catch
						{
						value = null;
						}
					}
				}
			// An empty array likewise covers all three failure cases, so callers can enumerate the
			// result without checking for null.
			return value == null ? new string[0] : value;
			}

		public List<TagDesc> AllTags(string dirName)
			{
			List<TagDesc> tags = new List<TagDesc>();
			AbstractDirectory directory = GetMetaDirectory(dirName);
			// An unknown directory name skips this block and returns an empty list.
			if (directory != null)
				{
				IEnumerator<Tag> iterator = directory.GetTagIterator();
				while (iterator.MoveNext())
					{
					Tag tag = iterator.Current;
					string name = null;
					Object value = null;
					string desc = null;
					
					// A tag whose name, value or description throws MetadataException is left out
					// and its message goes to standard error. Other exception types propagate to
					// the caller.
					try
						{
						name = tag.GetTagName();
						value = tag.GetTagValue();
						desc = tag.GetDescription();
						tags.Add(new TagDesc(name, value, desc));
						}
                    catch (MetadataException ex)
                        {
                        Console.Error.WriteLine(ex.Message);
                        }
					}
				}
			return tags;
			}
			
		public List<TagDesc> AllTagsIPTC() {return AllTags(dirIPTC);}
		public List<TagDesc> AllTagsEXIF() {return AllTags(dirEXIF);}
		public List<TagDesc> AllTagsJPEG() {return AllTags(dirJPEG);}
			
		public class TagDesc
			{
			private string name;
			private Object value;
			private string description;

			public string Name {get {return name;} set {name = value;}}
			public Object Value {get {return value;} set {this.value = value;}}
			public string Description {get {return description;} set {description = value;}}

			public TagDesc(string name, Object value, string description)
				{
				this.name = name;
				this.value = value;
				this.description = description;
				}
			}

		/// <summary>
		/// Builds the document in four steps. The handler writes the header from headerParameters
		/// and receives the loaded metadata. The text from AsText is wrapped in a file element
		/// named after the normalized file name, and EndTextStream closes the document. Any
		/// exception is swallowed, and whatever text was built so far is returned, possibly empty.
		/// </summary>
		private string GetXML(IOutPutTextStreamHandler lcXmlHandler, string dtdFile)
			{
			StringBuilder xmlOutAll = new StringBuilder(1024);
            try
                {
                string encoding = @"ISO-8859-1"; // should always work
                string standalone = null; // we are using DTD
                string nbFiles = @"1"; // only one file here
                string encloseAttributeInCData = @"false";
                // The handler receives these five values in this order: encoding, standalone, file
                // count, DTD file name and whether attributes are enclosed in CDATA.
                string[] headerParameters = new string[] { encoding, standalone, nbFiles, dtdFile, encloseAttributeInCData };
                lcXmlHandler.StartTextStream(xmlOutAll,headerParameters);
                lcXmlHandler.Metadata = curMetaData;
                
                StringBuilder strToAppend = new StringBuilder(2048);
                strToAppend.Append("<file name=\"");
                lcXmlHandler.Normalize(strToAppend,curFilename,false);
                strToAppend.Append("\">").AppendLine();
                
                strToAppend.Append(lcXmlHandler.AsText());
                
                strToAppend.Append(@"</file>").AppendLine().AppendLine();
                xmlOutAll.Append(strToAppend);
                xmlOutAll.AppendLine();
                lcXmlHandler.EndTextStream(xmlOutAll,headerParameters);
                }
            catch
                {
                }
			return xmlOutAll.ToString();
			}
			
		public string AsVerboseXML
			{
			get
				{
				string dtdFile = "MetadataExtractorNew.dtd";
				return GetXML(new XmlNewOutPutStreamHandler(), dtdFile);
				}
			}
		
		public string AsXML
			{
			get
				{
				string dtdFile = "MetadataExtractor.dtd";
				return GetXML(new XmlOutPutStreamHandler(), dtdFile);
				}
			}
			
		/// <summary>
		/// Returns an empty array when no file is loaded, when the IPTC directory is absent, or
		/// when the tag is absent.
		/// </summary>
		public string[] KeywordsIPTC {get {return GetStringArray(dirIPTC, 537);}}
		
		public static String DtdStringMetaExtractorNormal
			{get { return @"
<!-- This DTD represent the XML output of MetadataExtractor -->

<!-- metadataExtractor have zero to n file -->
<!ELEMENT metadataExtractor (file*)>
<!ATTLIST metadataExtractor nbFile CDATA #REQUIRED>

<!-- file have zero to n directory -->
<!ELEMENT file (directory*)>
<!ATTLIST file name CDATA #REQUIRED>

<!-- directory have zero to n tag -->
<!ELEMENT directory (tag*)>
<!ATTLIST directory name CDATA #REQUIRED>

<!-- directory have only one tagLabel and tagDescription, but zero or one tagError -->
<!ELEMENT tag (tagLabel,tagDescription,tagError?)>
<!ATTLIST tag type CDATA #REQUIRED>

<!ELEMENT tagLabel (#PCDATA)>
<!ELEMENT tagDescription (#PCDATA)>
<!ELEMENT tagError (#PCDATA)>
"; }
			}
			
		/// <summary>
		/// Differs from the normal layout by a required class attribute on directory, a required
		/// typeHex attribute on tag, and a tagValue element with an optional class attribute.
		/// </summary>
		public static String DtdStringMetaExtractorVerbose
			{get { return @"
<!-- This DTD represent the XML output of MetadataExtractor -->

<!-- metadataExtractor have zero to n file -->
<!ELEMENT metadataExtractor (file*)>
<!ATTLIST metadataExtractor nbFile CDATA #REQUIRED>

<!-- file have zero to n directory -->
<!ELEMENT file (directory*)>
<!ATTLIST file name CDATA #REQUIRED>

<!-- directory have zero to n tag -->
<!ELEMENT directory (tag*)>
<!ATTLIST directory name CDATA #REQUIRED>
<!ATTLIST directory class CDATA #REQUIRED>

<!-- directory have only one tagLabel and tagDescription and tagValue, but zero or one tagError -->
<!ELEMENT tag (tagLabel,tagDescription,tagValue,tagError?)>
<!ATTLIST tag type CDATA #REQUIRED>
<!ATTLIST tag typeHex CDATA #REQUIRED>

<!ELEMENT tagValue (#PCDATA)>
<!ATTLIST tagValue class CDATA #IMPLIED>
<!ELEMENT tagLabel (#PCDATA)>
<!ELEMENT tagDescription (#PCDATA)>
<!ELEMENT tagError (#PCDATA)>
"; }
			}
		}
	}
