// Stand-in for the camera SDK (simulated cameras from files), written from the app's callers:
// the XML file that describes one attached camera (one file per camera; the file name is the port name).
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace com.canon.eos
{
    /// <summary>
    /// One simulated camera, read and written with XmlSerializer. Sets[n - 1] holds the
    /// setting-file bytes of set n (base64 in the file); an empty entry is an empty set.
    /// </summary>
    [XmlRoot("Camera")]
    public class SimulatedCameraFile
    {
        public string Name { get; set; } = "";

        public string UsbId { get; set; } = "";

        public uint ModelId { get; set; }

        public string MacAddress { get; set; } = "";

        public uint CurrentSet { get; set; }

        public uint SetCount { get; set; }

        [XmlArray("Sets")]
        [XmlArrayItem("Set")]
        public List<byte[]> Sets { get; set; } = new List<byte[]>();

        /// <summary>
        /// Reads the file; null when it is missing or not a camera file. The slot list is
        /// padded with empty entries up to SetCount.
        /// </summary>
        internal static SimulatedCameraFile Load(string path)
        {
            SimulatedCameraFile file;
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    file = (SimulatedCameraFile)new XmlSerializer(typeof(SimulatedCameraFile)).Deserialize(stream);
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (System.UnauthorizedAccessException)
            {
                return null;
            }
            catch (System.InvalidOperationException)
            {
                return null;
            }
            if (file == null)
            {
                return null;
            }
            if (file.Sets == null)
            {
                file.Sets = new List<byte[]>();
            }
            for (int i = 0; i < file.Sets.Count; i++)
            {
                if (file.Sets[i] == null)
                {
                    file.Sets[i] = new byte[0];
                }
            }
            while (file.Sets.Count < file.SetCount)
            {
                file.Sets.Add(new byte[0]);
            }
            return file;
        }

        /// <summary>
        /// Writes the file back; false when it cannot be written.
        /// </summary>
        internal bool Save(string path)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = new UTF8Encoding(false),
            };
            try
            {
                using (XmlWriter writer = XmlWriter.Create(path, settings))
                {
                    new XmlSerializer(typeof(SimulatedCameraFile)).Serialize(writer, this, namespaces);
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
            return true;
        }
    }
}
