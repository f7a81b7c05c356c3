using System;
using System.IO;
using System.Text;
using System.Xml;

namespace MediaRecorder
{
	/// <summary>
	/// Writes the address book, addresses.xml. Each entry is a WebAddress element holding an
	/// Address element and a Description element, which is empty when there is no description.
	/// The file is always written indented, one element a line, as LoadAddresses reads it.
	/// </summary>
	public class WebAddrXMLWriter : XmlTextWriter
	{
		// The caller passes the application folder; the document itself goes to the stream.
		public WebAddrXMLWriter(string appPath, Stream stream) : base(stream, Encoding.UTF8)
		{
		}

		public void WriteXMLStart()
		{
			WriteStartDocument();
			WriteStartElement("WebAddresses");
		}

		public void WriteXMLEnd()
		{
			WriteFullEndElement();
			WriteEndDocument();
			Flush();
		}

		public static string AppendNode(string file, WebAddress wa)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			if (FindNode(doc, wa.address) != null)
			{
				return "File entry already exists";
			}
			XmlElement entry = doc.CreateElement("WebAddress");
			entry.AppendChild(doc.CreateElement("Address"));
			entry.AppendChild(doc.CreateElement("Description"));
			doc.DocumentElement.AppendChild(entry);
			SetNode(entry, wa);
			doc.Save(file);
			return "File entry append successful";
		}

		public static string UpdateNode(string file, string oldAddress, WebAddress wa)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			XmlNode entry = FindNode(doc, oldAddress);
			if (entry == null)
			{
				return "File entry not found";
			}
			XmlNode other = FindNode(doc, wa.address);
			if ((other != null) && (other != entry))
			{
				return "File entry already exists";
			}
			SetNode(entry, wa);
			doc.Save(file);
			return "File entry update successful";
		}

		public static string DeleteNode(string file, WebAddress wa)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			XmlNode entry = FindNode(doc, wa.address);
			if (entry == null)
			{
				return "File entry not found";
			}
			entry.ParentNode.RemoveChild(entry);
			doc.Save(file);
			return "File entry delete successful";
		}

		private static XmlNode FindNode(XmlDocument doc, string address)
		{
			foreach (XmlNode entry in doc.DocumentElement.SelectNodes("WebAddress"))
			{
				if (entry["Address"].InnerText == address)
				{
					return entry;
				}
			}
			return null;
		}

		private static void SetNode(XmlNode entry, WebAddress wa)
		{
			entry["Address"].InnerText = wa.address;
			// No description is written as an empty element, which LoadAddresses reads as "".
			if (String.IsNullOrEmpty(wa.description))
			{
				entry["Description"].IsEmpty = true;
			}
			else
			{
				entry["Description"].InnerText = wa.description;
			}
		}
	}
}
