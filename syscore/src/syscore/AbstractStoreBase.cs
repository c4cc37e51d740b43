/*
 * Base for stores that keep one T at Path; subclasses write InnerData there, with Comment placed
 * in the file.
 */
using System.IO;
using System.Xml.Serialization;


namespace syscore
{
    public abstract class AbstractStoreBase<T> where T:new()
    {
        public T InnerData;
        public abstract void SaveSettings();
        public abstract T LoadSettings();
        public string Path = "";
        public string Comment = "";

        protected AbstractStoreBase()
        {
        }

    }
}
