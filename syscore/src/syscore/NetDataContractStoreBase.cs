/*
 * Writes InnerData to Path as indented UTF-8 XML headed by Comment and reads it back, using
 * NetDataContractSerializer or, when UseNetSerializer is false, DataContractSerializer. If the
 * file is absent, LoadSettings first creates a fresh T and saves it.
 */
using System;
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
            using (FileStream fs = new FileStream(Path, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                XmlTextWriter xw = new XmlTextWriter(fs, new UTF8Encoding());
                XmlObjectSerializer serializer;
                if (UseNetSerializer)
                    serializer = new NetDataContractSerializer();
                else
                    serializer = new DataContractSerializer(InnerData.GetType());
                xw.Formatting = Formatting.Indented;
                xw.WriteComment(Comment);
                serializer.WriteObject(xw, InnerData);
                // Flush pushes the writer's buffered XML into the stream before the using block
                // closes it; without it the file can be left incomplete.
                xw.Flush();
            }
        }
        public override T LoadSettings()
        {
            if (!File.Exists(Path))
            {
                // For reference types default(T) is null, so a new T is built; for value types
                // default(T) is kept.
                InnerData = default(T) == null ? new T() : default(T);
                SaveSettings();
                return InnerData;
            }
            using (FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read))
            {
                XmlObjectSerializer serializer;
                // When InnerData already holds an object, its runtime type, which may be a
                // subclass of T, is the one accepted; otherwise T itself.
                Type storedType = InnerData != null ? InnerData.GetType() : typeof(T);
                // The type names in the file are bound to the stored type alone.
                if (UseNetSerializer)
                    serializer = new NetDataContractSerializer() { Binder = new StoredTypeBinder(storedType) };
                else
                    serializer = new DataContractSerializer(storedType);
                InnerData=(T)serializer.ReadObject(fs);
            }
            return InnerData;
        }

        /// <summary>
        /// Gives the stored type for its own name and refuses every other type that a changed file
        /// names, so that loading creates no other type.
        /// </summary>
        class StoredTypeBinder : SerializationBinder
        {
            Type storedType;

            public StoredTypeBinder(Type storedType)
            {
                this.storedType = storedType;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the full type name is compared; assemblyName plays no part.
                if (typeName == storedType.FullName)
                    return storedType;
                throw new SerializationException("The file names the type " + typeName + " where " + storedType.FullName + " is stored.");
            }
        }
    }
}
