// Stands in for the Lotus Notes / Domino COM API (namespace Domino), which needs an installed Notes client.
// Plain stand-in: a Notes database is one XML file at the path given (<database> with an <acl> and one
// <document> per saved document, each item a list of typed values: text, number or datetime). It is written
// whenever the database changes, and GetDatabase reads it back. Item names are matched ignoring case, as in Notes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Domino
{
    public enum ACLLEVEL
    {
        ACLLEVEL_READER = 2
    }

    public interface NotesSession
    {
        void Initialize(string pPassword);
        string NotesVersion { get; }
        NotesDatabase GetDatabase(string server, string dbfile, bool createOnFail);
    }

    public class NotesSessionClass : NotesSession
    {
        public void Initialize(string pPassword)
        {
        }

        // the release of the API this stands in for
        public string NotesVersion { get { return "Release 9.0.1"; } }

        // an existing file is read; otherwise the database starts empty and is written when it changes
        public NotesDatabase GetDatabase(string server, string dbfile, bool createOnFail)
        {
            if (!File.Exists(dbfile))
            {
                return new NotesDatabase(dbfile, null);
            }
            using (XmlReader reader = XmlReader.Create(dbfile, new XmlReaderSettings { CheckCharacters = false }))
            {
                return new NotesDatabase(dbfile, XElement.Load(reader));
            }
        }
    }

    public class NotesDatabase
    {
        readonly string filePath;
        internal readonly XElement data;

        internal NotesDatabase(string filePath, XElement data)
        {
            this.filePath = filePath;
            this.data = data ?? new XElement("database", new XElement("acl"));
        }

        // mail text may hold characters XML does not allow; they are kept as character references
        internal void Write()
        {
            using (XmlWriter writer = XmlWriter.Create(filePath, new XmlWriterSettings { CheckCharacters = false, Indent = true, NewLineHandling = NewLineHandling.Entitize }))
            {
                data.Save(writer);
            }
        }

        public NotesDatabase CreateFromTemplate(string server, string dbfile, bool inherit, object maxsize)
        {
            NotesDatabase created = new NotesDatabase(dbfile, null);
            created.Write();
            return created;
        }

        public void GrantAccess(string name, ACLLEVEL level)
        {
            XElement acl = data.Element("acl");
            acl.Elements("entry").Where(e => string.Equals((string)e.Attribute("name"), name, StringComparison.OrdinalIgnoreCase)).Remove();
            acl.Add(new XElement("entry", new XAttribute("name", name), new XAttribute("level", level)));
            Write();
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this, new XElement("document"));
        }

        public NotesDocumentCollection AllDocuments
        {
            get { return new NotesDocumentCollection(data.Elements("document").Select(e => new NotesDocument(this, e)).ToList()); }
        }
    }

    public class NotesDocument
    {
        readonly NotesDatabase database;
        readonly XElement element;

        internal NotesDocument(NotesDatabase database, XElement element)
        {
            this.database = database;
            this.element = element;
        }

        IEnumerable<XElement> Items(string itemName)
        {
            return element.Elements("item").Where(i => string.Equals((string)i.Attribute("name"), itemName, StringComparison.OrdinalIgnoreCase));
        }

        // a list (other than text) gives a multi-value item
        public void ReplaceItemValue(string itemName, object value)
        {
            Items(itemName).Remove();
            IEnumerable values = value is IEnumerable && !(value is string) ? (IEnumerable)value : new[] { value };
            element.Add(new XElement("item", new XAttribute("name", itemName), values.Cast<object>().Select(v =>
                v is DateTime ? new XElement("value", new XAttribute("type", "datetime"), XmlConvert.ToString((DateTime)v, XmlDateTimeSerializationMode.RoundtripKind))
                : v is IConvertible && !(v is string) && !(v is bool) && !(v is char) ? new XElement("value", new XAttribute("type", "number"), XmlConvert.ToString(Convert.ToDouble(v)))
                : new XElement("value", new XAttribute("type", "text"), Convert.ToString(v)))));
        }

        public object[] GetItemValue(string itemName)
        {
            return Items(itemName).Elements("value").Select(v =>
                (string)v.Attribute("type") == "datetime" ? XmlConvert.ToDateTime(v.Value, XmlDateTimeSerializationMode.RoundtripKind)
                : (string)v.Attribute("type") == "number" ? (object)XmlConvert.ToDouble(v.Value)
                : v.Value).ToArray();
        }

        public bool Save(bool force, bool makeResponse)
        {
            if (element.Parent == null)
            {
                database.data.Add(element);
            }
            database.Write();
            return true;
        }
    }

    public class NotesDocumentCollection
    {
        readonly List<NotesDocument> documents;

        internal NotesDocumentCollection(List<NotesDocument> documents)
        {
            this.documents = documents;
        }

        public int Count { get { return documents.Count; } }

        public NotesDocument GetFirstDocument()
        {
            return documents.FirstOrDefault();
        }

        public NotesDocument GetNextDocument(NotesDocument document)
        {
            int next = documents.IndexOf(document) + 1;
            return next > 0 && next < documents.Count ? documents[next] : null;
        }
    }
}
