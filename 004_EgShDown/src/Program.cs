using System;
using System.Text;
using RTedge;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.IO;


namespace EgShDown
{
    /// <summary>
    /// Reads service names from EgShDown.xml and sends each one a shutdown command; an error in
    /// reading the file is written to the console.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Returns false only when the send throws.
        /// </summary>
        static bool EgServiceShutdown( string targetservicename )
        {
            try
            {
                edge_API eg = new edge_API();

                eg.EgMailboxSendSC(targetservicename, "", (int)EDGE_API.ServiceResult.StopRequest, null);

                return true;
            }
            catch (Exception ex)
            {
            }

            return false;
        }

        static void Main(string[] args)
        {
            try
            {
                XmlSerializer mySerializer = new
                XmlSerializer(typeof(ArrayList));
                ArrayList serviceNames;

                // The path is relative, so the file is looked up in the current working directory,
                // not beside the executable.
                using (StreamReader stRd = new StreamReader("EgShDown.xml", Encoding.UTF8))
                {
                    using (XmlReader xmlRd = XmlReader.Create(stRd))
                    {
                        serviceNames = (ArrayList)mySerializer.Deserialize(xmlRd);
                    }
                }

                // Each entry is taken as text, so one of another type does not stop the remaining
                // shutdowns.
                foreach (var targetservicename in serviceNames)
                {
                    EgServiceShutdown(Convert.ToString(targetservicename));
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("EgShDown: " + ex.Message);
            }
        }
    }
}
