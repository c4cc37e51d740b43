using System.Text;
using System.Xml;
using System.Runtime.Serialization;
using System.IO;
using System.Xml.Serialization;


namespace syscore
{
public class NetDataContractStoreBase<T> : AbstractStoreBase<T> where T : new()
    {
        public bool UseNetSerializer = true;
        public override void SaveSettings()
        {
            FileStream fs = new FileStream(Path, FileMode.Create, FileAccess.Write, FileShare.Read);
            XmlTextWriter xw = new XmlTextWriter(fs, new UTF8Encoding());
            XmlObjectSerializer serializer;
            if (UseNetSerializer)
                serializer = new NetDataContractSerializer();
            else
                serializer = new DataContractSerializer(InnerData.GetType());
            xw.Formatting = Formatting.Indented;
            xw.WriteComment(Comment);
            serializer.WriteObject(xw, InnerData);
            xw.Flush();
            fs.Close();            
        }
        public override T LoadSettings()
        {
            if (!File.Exists(Path))
            {
                InnerData = default(T) == null ? new T() : default(T);
                SaveSettings();
                return InnerData;
            }
            FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read);
            XmlObjectSerializer serializer;
            if (UseNetSerializer)
                serializer = new NetDataContractSerializer();
            else
                serializer = new DataContractSerializer(InnerData != null ? InnerData.GetType() : typeof(T));
            InnerData=(T)serializer.ReadObject(fs);
            fs.Close();            
            return InnerData;
        }
    }
}
