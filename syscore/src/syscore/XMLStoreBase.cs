/*
 * Writes InnerData to Path as indented UTF-8 XML headed by Comment using an XmlSerializer for T,
 * and reads it back; loading with no file present creates a fresh T and saves it first.
 */
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Serialization;


namespace syscore
{
public class XMLStoreBase<T> : AbstractStoreBase<T> where T : new()
    {

        public override void SaveSettings()
        {
            using (FileStream fs = new FileStream(Path, FileMode.Create, FileAccess.Write,FileShare.Read))
            {
                XmlTextWriter xw = new XmlTextWriter(fs, new UTF8Encoding());

                // The serializer is built for the declared T, not for the runtime type of
                // InnerData.
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                xw.Formatting = Formatting.Indented;
                xw.WriteComment(Comment);
                serializer.Serialize(xw, InnerData);
                xw.Flush();
            }
        }

        public override T LoadSettings()
        {
            if (!File.Exists(Path))
            {
                // Reference types get new T(); value types keep their default value.
                InnerData = default(T) == null ? new T() : default(T); 
                SaveSettings();
                return InnerData;
            }
            using (FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                InnerData=(T)serializer.Deserialize(fs);
            }
            return InnerData;
        }

    }
}
