/*
 * Exposes ResourceManager.GetObject as a static helper that returns the object stored under a
 * given name.
 */
using System.Windows.Forms;
using System.Resources;

namespace MireTix
{
    public class MyResourceManager
    {
        public MyResourceManager()
        {
        }

        public static object GetResourceObject(ResourceManager man, string name)
        {
            return man.GetObject(name);
        }
    }
}
