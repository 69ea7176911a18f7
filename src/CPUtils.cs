/*
 * Holds static helpers: a CRC-16 over a program file's bytes, parsing an "x,y" string into a
 * Point, and building a relative path by comparing two paths' separator-split segments.
 * CalculateCRC reads a configuration flag and the form's current target type before it opens the
 * file, then feeds each byte through crc16_update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.Specialized;
using CPDev.ConfigManager;
using System.Drawing;

namespace CPSim
{
    public class CPUtils
    {
        #region | MISC |

        /// <summary>
        /// Returns 0 when the file does not exist, so a 0 result cannot tell a missing file from a
        /// file whose CRC happens to be 0. In aligned mode an odd-length file gets one 0x00 byte
        /// appended before hashing: a 3-byte file is hashed as 4 bytes, the last one zero.
        /// </summary>
        public static UInt16 CalculateCRC(string fileName)
        {
            //--- read the file ---
            if (!File.Exists(fileName))
                return 0;

            bool CRC_AlignedMem = false;
            // Aligned mode needs the setting, which defaults to 1, to be 1, and the current target
            // to be some type other than CPSimulation.CPTarget. That target type is hashed over
            // its raw bytes.
            if (ConfigManager.DefaultUsr.ReadConfigInt("Global.MBU.CRC_AllignedMem", 1) == 1 &&
               Form1.CPSimForm.VMCurrentTarget.GetType().FullName != "CPSimulation.CPTarget")
            {
                CRC_AlignedMem = true;
            }

            // Opened after the settings and the target are read, so a failure there leaves no
            // file open.
            BinaryReader br = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read));

            bool AdjustBuffer = false;
            long bl = br.BaseStream.Length;
            if (CRC_AlignedMem && (bl % 2 != 0))
            {
                bl += 1;
                AdjustBuffer = true;
            }

            byte[] data = new Byte[bl];

            // DataSize is the count this single Read call returned, and the loop below hashes only
            // that many bytes.
            int DataSize = br.Read(data, 0, data.Length);
            br.Close();

            if (AdjustBuffer)
            {
                data[bl - 1] = 0x00;
                DataSize += 1;
            }

            //--- calculate crc ---
            UInt16 crc = 0xffff;
            for (int i = 0; i < DataSize; i++)
            {
                crc = crc16_update(crc, data[i]);
            }
            return crc;
        }

        /// <summary>
        /// Folds one byte into a CRC-16 with the reflected polynomial 0xA001 (0x8005 bit-reversed).
        /// With the start value 0xFFFF and no final XOR, as CalculateCRC uses it, these are the
        /// CRC-16/MODBUS parameters.
        /// </summary>
        private static UInt16 crc16_update(UInt16 crc, byte a)
        {
            crc ^= a;
            for (int i = 0; i < 8; ++i)
            {
                if ((crc & 1) != 0)
                    crc = (UInt16)((crc >> 1) ^ 0xA001);
                else
                    crc = (UInt16)(crc >> 1);
            }
            return crc;
        }

        /// <summary>
        /// Parses "x,y", so "12,34" gives (12,34). Any other count of comma-separated parts gives
        /// (0,0), and non-numeric parts make int.Parse throw.
        /// </summary>
        public static Point GetLocationPt(string attr)
        {
            string[] strSplit = attr.Split(',');
            if (strSplit.Length == 2)
            {
                return new Point(int.Parse(strSplit[0]), int.Parse(strSplit[1]));
            }
            return new Point();
        }

        /// <summary>
        /// Compares segments case-insensitively. For example, from C:\a\b to C:\a\c\f.txt the
        /// shared segments are C: and a, b becomes .., and the result is ..\c\f.txt. Paths with
        /// different roots, or with no shared first segment, come back as toPath unchanged.
        /// </summary>
        public static string GetRelativePath(string fromDirectory, string toPath)
        {
            if (fromDirectory == null)
                throw new ArgumentNullException("fromDirectory");

            if (toPath == null)
                throw new ArgumentNullException("toPath");

            if (Path.IsPathRooted(fromDirectory)
                && Path.IsPathRooted(toPath))
            {
                if (string.Compare(Path.GetPathRoot(fromDirectory), Path.GetPathRoot(toPath), true) != 0)
                {
                    return toPath;
                }
            }

            StringCollection relativePath = new StringCollection();
            string[] fromDirectories = fromDirectory.Split(Path.DirectorySeparatorChar);

            string[] toDirectories = toPath.Split(Path.DirectorySeparatorChar);

            int length = Math.Min(fromDirectories.Length, toDirectories.Length);

            int lastCommonRoot = -1;
            int index;
            string[] relativeParts;

            // find common root
            for (index = 0; index < length; index++)
            {
                if (string.Compare(fromDirectories[index], toDirectories[index], true) != 0)
                {
                    break;
                }
                lastCommonRoot = index;
            }
            if (lastCommonRoot == -1)
            {
                return toPath;
            }

            // add relative folders in from path
            for (index = lastCommonRoot + 1; index < fromDirectories.Length; index++)
            {
                // Empty segments, such as the one a trailing separator leaves, add no .. step.
                if (fromDirectories[index].Length > 0)
                {
                    relativePath.Add("..");
                }
            }
            // add to folders to path
            for (index = lastCommonRoot + 1; index < toDirectories.Length; index++)
            {
                relativePath.Add(toDirectories[index]);
            }

            // create relative path
            relativeParts = new string[relativePath.Count];
            relativePath.CopyTo(relativeParts, 0);
            return string.Join(Path.DirectorySeparatorChar.ToString(), relativeParts);
        }
        #endregion
    }
}
