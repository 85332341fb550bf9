// Stand-in for Windows' WMI (System.Management), which Mono does not implement, compiled into each
// program off Windows. It gives only what SubClass.Get_ComName calls. The instances of a class are
// read from a plain list file named after the class in the current directory
// (Win32_PnPEntity.txt), one Name a line; the module stand-in (stubs/module.py) registers there.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementClass : IDisposable
    {
        private readonly string m_Path;

        public ManagementClass(string path)
        {
            m_Path = path;
        }

        public IEnumerable<ManagementObject> GetInstances()
        {
            string strFile = m_Path + ".txt";
            if (!File.Exists(strFile))
            {
                yield break;
            }
            foreach (string strName in File.ReadAllLines(strFile))
            {
                yield return new ManagementObject(strName);
            }
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        private readonly string m_Name;

        internal ManagementObject(string name)
        {
            m_Name = name;
        }

        public object GetPropertyValue(string propertyName)
        {
            return propertyName == "Name" ? m_Name : null;
        }
    }
}
