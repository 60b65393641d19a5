using System.IO;
using System.IO.IsolatedStorage;

namespace MelvoTra.Games.Silverlight.GameEngine
{
    /// <summary>
    /// Keeps each key as its own text file, named after the key plus ".txt", in the user's
    /// isolated store for this assembly (under Mono only the plug-in gives an application one).
    /// </summary>
    public class StateManager : IStateManager
    {
        #region IStateManager Members

        public void Store(string key, string value)
        {
            // CreateFile replaces any earlier value stored under the same key.
            using (IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForAssembly())
            using (IsolatedStorageFileStream stream = iso.CreateFile(string.Format("{0}.txt", key)))
            {
                using (StreamWriter sw = new StreamWriter(stream))
                {
                    sw.Write(value);
                }
            }
        }

        /// <summary>
        /// Returns defaultValue when the key's file does not exist or isolated storage throws, so
        /// callers never see these exceptions.
        /// </summary>
        public string Get(string key, string defaultValue)
        {
            try
            {
                using (IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForAssembly())
                using (IsolatedStorageFileStream stream = iso.OpenFile(string.Format("{0}.txt", key), FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (IsolatedStorageException)
            {
                return defaultValue;
            }
            catch (FileNotFoundException)
            {
                return defaultValue;
            }
        }


        public void ClearAll()
        {
        }

        #endregion
    }
}
