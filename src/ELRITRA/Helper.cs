/*
 * Saves and loads objects of any data-contract type as XML files with DataContractSerializer.
 * Serialize reports failures to the user through ErrorForm, while DeSerialize only traces them, so
 * a caller learns of a failed load only from its false return.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Diagnostics;

namespace ELRITRA
{
    class Helper
    {
        /// <summary>
        /// Writes obj as XML, replacing the file. Errors are shown to the user and give false; the
        /// stream is closed either way.
        /// </summary>
        public static bool Serialize<T>(string XMLFileName, T obj)
        {
            bool success = true;
            Trace.WriteLine(String.Format("Serializing file:{0} {1} object.", XMLFileName, obj.ToString()));
            try
            {
                using (var stream = new FileStream(XMLFileName, FileMode.Create))
                {
                    var ser = new DataContractSerializer(typeof(T));
                    ser.WriteObject(stream, obj);
                }
            }
            catch (Exception ex)
            {
                ErrorForm.ShowException(ex, false);
                success = false;
            }

            return success;
        }

        public static bool DeSerialize<T>(string XMLFileName, out T obj)
        {
            bool success = true;
            FileStream stream = null;

            Trace.WriteLine(String.Format("DeSerializing file:{0} {1} objects.", XMLFileName, typeof(T).ToString()));
            // Set before the try so that a missing file or unreadable XML still leaves obj at its
            // default, null for reference types, when false is returned.
            obj = default(T);

            try
            {
                stream = new FileStream(XMLFileName, FileMode.Open);

                using (var reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas()))
                {
                    var ser = new DataContractSerializer(typeof(T));

                    // The true argument makes the serializer check that the root element matches
                    // T's data contract name, so a file written for another type fails here
                    // instead of loading.
                    obj = (T)ser.ReadObject(reader, true);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("Exception:{0}", ex.ToString()));
                success = false;
            }
            finally
            {
                if (stream != null) stream.Dispose();
            }

            return success;
        }
    }
}
