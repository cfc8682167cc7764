using System.IO;
using System.Xml.Serialization;
using ElreRia.Model.DTOs;
using ElreRia.Model.Interfaces;

namespace ElreRia.Services
{
    /// <summary>
    /// Writes an exported database to a settings file and reads one back, as the XML of a
    /// DatabaseDto. A section missing from an older file is read as an empty list.
    /// </summary>
    public static class DatabaseSerializer
    {
        /// <summary>
        /// Creates or overwrites the file at path with the given export.
        /// </summary>
        public static void SerializeDatabaseTo(string path, IDatabaseDto databaseDto)
        {
            var serializer = new XmlSerializer(typeof(DatabaseDto));
            using (var stream = File.Create(path))
            {
                serializer.Serialize(stream, databaseDto);
            }
        }

        /// <summary>
        /// Reads the export in the file at path; the version it was written at is kept, so the
        /// import can upgrade it.
        /// </summary>
        public static IDatabaseDto DeserializeDatabaseFrom(string path)
        {
            var serializer = new XmlSerializer(typeof(DatabaseDto));
            using (var stream = File.OpenRead(path))
            {
                return (IDatabaseDto)serializer.Deserialize(stream);
            }
        }
    }
}
