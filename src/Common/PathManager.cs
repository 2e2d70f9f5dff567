using System;
using System.Collections.Generic;
using System.Configuration;

namespace Ellalin.Metrology.Common.DirectoryMap
{
    /// <summary>
    /// Remembers, per kind of file ("Image", "VisionPro Persistance"), the folder that file dialogs open
    /// at. A folder set for the kind in the program's appSettings is static and is not replaced.
    /// </summary>
    public class PathManager
    {
        private static readonly PathManager manager = new PathManager();

        private readonly Dictionary<string, string> primaryOpenPaths = new Dictionary<string, string>();

        public static PathManager GetManager()
        {
            return manager;
        }

        /// <summary>
        /// The folder to open at for the kind. Index -1 asks for the primary folder, the only one kept.
        /// </summary>
        public string GetInitialOpenPath(string name, int index)
        {
            string path = ConfigurationManager.AppSettings[name];
            if (path == null && !primaryOpenPaths.TryGetValue(name, out path))
                throw new PathObjectException("No open path is known for '" + name + "'.");

            return path;
        }

        public bool IsPrimaryOpenPathStatic(string name)
        {
            return ConfigurationManager.AppSettings[name] != null;
        }

        public void SetPrimaryOpenPath(string name, string path)
        {
            primaryOpenPaths[name] = path;
        }
    }

    public class PathObjectException : Exception
    {
        public PathObjectException(string message)
            : base(message)
        {
        }
    }
}
