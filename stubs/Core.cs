// Stand-in for the CalraVia.Core assembly (exceptions, ModBus tree items, text resources),
// which is not available here. Only the members that GUIMaster and the example use.
using System;
using System.Collections.Generic;
using System.IO;

namespace CalraVia.Core.Exceptions
{
    public enum BT_MNG_ID
    {
        CFG_INCONSISTENT_APP_CONFIG
    }

    public class BTException : Exception
    {
        public BTException(BT_MNG_ID id, Exception inner)
            : base(id.ToString(), inner)
        {
        }

        public BTException(string message)
            : base(message)
        {
        }
    }
}

namespace CalraVia.Core.ParametersManagement
{
    /// <summary>
    /// A node of the ModBus tree: its name, whether it is visible, and its children.
    /// </summary>
    public class GenericTreeItem
    {
        public string Name;
        public bool Visible;
        public readonly List<GenericTreeItem> Children = new List<GenericTreeItem>();
    }
}

namespace CalraVia.Core.Resources
{
    /// <summary>
    /// Texts read from a file of key=value lines. GetString gives the key itself while TextID is
    /// true, and a text containing NOSTRING for a key that the file does not hold.
    /// </summary>
    public class TxtResourceManager
    {
        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public TxtResourceManager(string path)
        {
            foreach (var line in File.ReadAllLines(path))
            {
                var separator = line.IndexOf('=');
                if (separator > 0)
                {
                    _texts[line.Substring(0, separator)] = line.Substring(separator + 1);
                }
            }
        }

        public bool TextID { get; set; }

        public string GetString(string key)
        {
            string text;
            if (TextID)
            {
                return key;
            }
            return _texts.TryGetValue(key, out text) ? text : "NOSTRING " + key;
        }
    }
}
