/*
 * Lists the classes packed in a Java archive and finds the concrete ones that implement a given
 * interface, by parsing the header of each class file directly. ReadClasses opens the archive as a
 * zip, parses every .class entry through JavaClass.Read, and keys the results by dotted class
 * name. Both public methods start from that map, so each call rereads the whole archive. The class
 * keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Alachisoft.GardaRia.JNIBridge.Net.JavaWrappers
{
    /// <summary>
    /// Lists the classes of a Java archive by reading its class files; no Java runtime is needed.
    /// Class names are given in dotted form (com.example.MyClass).
    /// </summary>
    public class JARReflector
    {
        /// <summary>
        /// Bit masks from the class-file access_flags field, marking an interface and an abstract
        /// class respectively.
        /// </summary>
        private const ushort ACC_INTERFACE = 0x0200;
        private const ushort ACC_ABSTRACT = 0x0400;

        /// <summary>
        /// The names of all classes in the archive.
        /// </summary>
        public string[] GetClasses(string jarPath)
        {
            List<string> names = new List<string>();
            foreach (JavaClass javaClass in ReadClasses(jarPath).Values)
                names.Add(javaClass.Name);
            return names.ToArray();
        }

        /// <summary>
        /// The names of the classes in the archive that can be instantiated (neither interfaces
        /// nor abstract) and implement <paramref name="interfaceName"/>, directly or through their
        /// superclasses and interfaces. Only supertypes held in the same archive are followed.
        /// </summary>
        public string[] GetClassesNames(string jarPath, string interfaceName)
        {
            Dictionary<string, JavaClass> classes = ReadClasses(jarPath);
            List<string> names = new List<string>();
            foreach (JavaClass javaClass in classes.Values)
            {
                // Masking with both bits at once skips a class that has either flag set;
                // interfaces are also marked abstract in class files.
                if ((javaClass.AccessFlags & (ACC_INTERFACE | ACC_ABSTRACT)) != 0) continue;
                if (Implements(javaClass, interfaceName, classes, new HashSet<string>()))
                    names.Add(javaClass.Name);
            }
            return names.ToArray();
        }

        private static bool Implements(JavaClass javaClass, string interfaceName, Dictionary<string, JavaClass> classes, HashSet<string> visited)
        {
            // A name already in visited has either been searched without a match or is still being
            // searched along a cycle, since a match returns true at once. Answering false here
            // stops endless recursion and repeated work.
            if (!visited.Add(javaClass.Name)) return false;
            List<string> supertypes = new List<string>(javaClass.Interfaces);
            if (javaClass.SuperName != null) supertypes.Add(javaClass.SuperName);
            foreach (string supertype in supertypes)
            {
                // Matching is ordinal equality on dotted names, so interfaceName must be the full
                // dotted name, and a supertype matches by name even when it lies outside the
                // archive. Example: A extends B, and B implements com.example.Loader, both in the
                // archive. A's supertypes give B, B's give the interface, so A is listed.
                if (supertype == interfaceName) return true;
                JavaClass super;
                if (classes.TryGetValue(supertype, out super) && Implements(super, interfaceName, classes, visited))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The archive's classes by name.
        /// </summary>
        private static Dictionary<string, JavaClass> ReadClasses(string jarPath)
        {
            Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass>();
            using (ZipArchive jar = new ZipArchive(File.OpenRead(jarPath), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in jar.Entries)
                {
                    if (!entry.FullName.EndsWith(".class", StringComparison.Ordinal)) continue;
                    using (Stream stream = entry.Open())
                    {
                        JavaClass javaClass = JavaClass.Read(new BinaryReader(stream), entry.FullName);
                        // The key comes from the class file itself, not the entry path; when two
                        // entries declare the same class, the later one in entry order is kept.
                        classes[javaClass.Name] = javaClass;
                    }
                }
            }
            return classes;
        }

        /// <summary>
        /// The header of a class file: its name, access flags, superclass and interfaces.
        /// </summary>
        private class JavaClass
        {
            public string Name;
            public ushort AccessFlags;
            public string SuperName;
            public List<string> Interfaces = new List<string>();

            public static JavaClass Read(BinaryReader reader, string entryName)
            {
                if (ReadU4(reader) != 0xCAFEBABE)
                    throw new InvalidDataException(entryName + " is not a Java class file.");
                ReadU2(reader); // minor version
                ReadU2(reader); // major version

                // The count is one more than the number of pool entries, and entry 0 is unused, so
                // the loop starts at 1. For each Class entry, classNameIndex holds the index of
                // its name text in utf8.
                int count = ReadU2(reader);
                string[] utf8 = new string[count];
                int[] classNameIndex = new int[count];
                for (int i = 1; i < count; i++)
                {
                    byte tag = reader.ReadByte();
                    switch (tag)
                    {
                        case 1: // Utf8
                            utf8[i] = Encoding.UTF8.GetString(reader.ReadBytes(ReadU2(reader)));
                            break;
                        case 7: // Class
                            classNameIndex[i] = ReadU2(reader);
                            break;
                        case 8: case 16: case 19: case 20: // String, MethodType, Module, Package
                            reader.ReadBytes(2);
                            break;
                        case 15: // MethodHandle
                            reader.ReadBytes(3);
                            break;
                        case 3: case 4: case 9: case 10: case 11: case 12: case 17: case 18:
                            reader.ReadBytes(4);
                            break;
                        // The extra i++ skips the unused slot after each, so later indexes keep
                        // matching the file's numbering.
                        case 5: case 6: // Long and Double take two entries
                            reader.ReadBytes(8);
                            i++;
                            break;
                        default:
                            throw new InvalidDataException(entryName + " has an unknown constant pool entry " + tag + ".");
                    }
                }

                JavaClass javaClass = new JavaClass();
                javaClass.AccessFlags = ReadU2(reader);
                javaClass.Name = ClassName(utf8, classNameIndex, ReadU2(reader));
                int superIndex = ReadU2(reader);
                // A superclass index of 0 means no superclass, as for java.lang.Object, and
                // SuperName then stays null.
                if (superIndex != 0) javaClass.SuperName = ClassName(utf8, classNameIndex, superIndex);
                int interfaces = ReadU2(reader);
                for (int i = 0; i < interfaces; i++)
                    javaClass.Interfaces.Add(ClassName(utf8, classNameIndex, ReadU2(reader)));
                return javaClass;
            }

            private static string ClassName(string[] utf8, int[] classNameIndex, int index)
            {
                return utf8[classNameIndex[index]].Replace('/', '.');
            }

            private static ushort ReadU2(BinaryReader reader)
            {
                // Class files store numbers big-endian, unlike BinaryReader.ReadUInt16, so the
                // bytes are combined by hand: 0x01 and 0x2C give 300. A truncated stream returns
                // fewer than two bytes, and indexing b[1] then throws.
                byte[] b = reader.ReadBytes(2);
                return (ushort)((b[0] << 8) | b[1]);
            }

            private static uint ReadU4(BinaryReader reader)
            {
                return ((uint)ReadU2(reader) << 16) | ReadU2(reader);
            }
        }
    }
}
