// Stand-in for the com.drew.metadata part of the old C# port of Drew Noakes' metadata-extractor,
// which no registry serves. Only the members that MDExtractor calls; the reading is done by the
// MetadataExtractor package, whose directories are shown under the old library's class names.
using System;
using System.Collections.Generic;
using System.IO;

namespace com.drew.metadata
{
    /// <summary>
    /// The directories read from one file, each name once.
    /// </summary>
    public class Metadata
    {
        private readonly List<AbstractDirectory> directories = new List<AbstractDirectory>();

        public Metadata(IEnumerable<MetadataExtractor.Directory> read)
        {
            foreach (MetadataExtractor.Directory directory in read)
            {
                string name = OldClassName(directory);
                AbstractDirectory known = directories.Find(d => d.ToString() == name);
                if (known == null)
                {
                    known = name == exif.ExifDirectory.ClassName ? new exif.ExifDirectory() : new AbstractDirectory(name);
                    directories.Add(known);
                }
                known.Parts.Add(directory);
            }
        }

        /// <summary>
        /// "com.drew.metadata." + the format in lower case + the class name; EXIF IFD0 and its sub-IFD are one ExifDirectory.
        /// </summary>
        private static string OldClassName(MetadataExtractor.Directory directory)
        {
            if (directory is MetadataExtractor.Formats.Exif.ExifIfd0Directory || directory is MetadataExtractor.Formats.Exif.ExifSubIfdDirectory)
            {
                return exif.ExifDirectory.ClassName;
            }
            Type type = directory.GetType();
            string format = type.Namespace.Substring(type.Namespace.LastIndexOf('.') + 1).ToLowerInvariant();
            return string.Format("com.drew.metadata.{0}.{1}", format, type.Name);
        }

        public IEnumerator<AbstractDirectory> GetDirectoryIterator()
        {
            return directories.GetEnumerator();
        }
    }

    /// <summary>
    /// A directory of tags, made of one or more directories of MetadataExtractor.
    /// </summary>
    public class AbstractDirectory
    {
        private readonly string name;
        internal readonly List<MetadataExtractor.Directory> Parts = new List<MetadataExtractor.Directory>();

        public AbstractDirectory(string name)
        {
            this.name = name;
        }

        private MetadataExtractor.Directory PartWith(int tagType)
        {
            MetadataExtractor.Directory part = Parts.Find(d => d.ContainsTag(tagType));
            if (part == null)
            {
                throw new MetadataException(string.Format("Tag {0} not found in {1}", tagType, name));
            }
            return part;
        }

        public bool ContainsTag(int tagType)
        {
            return Parts.Exists(d => d.ContainsTag(tagType));
        }

        public string GetString(int tagType)
        {
            return MetadataExtractor.DirectoryExtensions.GetString(PartWith(tagType), tagType);
        }

        public string[] GetStringArray(int tagType)
        {
            return MetadataExtractor.DirectoryExtensions.GetStringArray(PartWith(tagType), tagType);
        }

        public IEnumerator<Tag> GetTagIterator()
        {
            foreach (MetadataExtractor.Directory part in Parts)
            {
                foreach (MetadataExtractor.Tag tag in part.Tags)
                {
                    yield return new Tag(part, tag);
                }
            }
        }

        /// <summary>
        /// The directory's name as the library gave it to the user (e.g. "Exif IFD0").
        /// </summary>
        internal string GetName()
        {
            return Parts.Count > 0 ? Parts[0].Name : name;
        }

        /// <summary>
        /// The class name of the old library (e.g. "com.drew.metadata.jpeg.JpegDirectory").
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// One tag of a directory.
    /// </summary>
    public class Tag
    {
        private readonly MetadataExtractor.Directory directory;
        private readonly MetadataExtractor.Tag tag;

        internal Tag(MetadataExtractor.Directory directory, MetadataExtractor.Tag tag)
        {
            this.directory = directory;
            this.tag = tag;
        }

        internal int GetTagType()
        {
            return tag.Type;
        }

        public string GetTagName()
        {
            return tag.Name;
        }

        public object GetTagValue()
        {
            return directory.GetObject(tag.Type);
        }

        public string GetDescription()
        {
            return tag.Description;
        }
    }

    public class MetadataException : Exception
    {
        public MetadataException(string message) : base(message)
        {
        }
    }
}

namespace com.drew.metadata.exif
{
    /// <summary>
    /// The tags of EXIF IFD0 and of its sub-IFD together, as the old library's ExifDirectory held them.
    /// </summary>
    public class ExifDirectory : AbstractDirectory
    {
        public const string ClassName = "com.drew.metadata.exif.ExifDirectory";

        public ExifDirectory() : base(ClassName)
        {
        }
    }
}

namespace com.drew.imaging.jpg
{
    public static class JpegMetadataReader
    {
        /// <summary>
        /// Reads the metadata of a JPEG file; throws for a file that is no JPEG.
        /// </summary>
        public static metadata.Metadata ReadMetadata(FileInfo file)
        {
            return new metadata.Metadata(MetadataExtractor.Formats.Jpeg.JpegMetadataReader.ReadMetadata(file.FullName));
        }
    }
}
