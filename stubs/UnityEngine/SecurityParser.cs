// Stand-in for the Unity engine's Mono runtime: Mono.Xml.SecurityParser, reading XML into a SecurityElement tree, over System.Xml.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        SecurityElement mRoot;

        public void LoadXml(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            mRoot = Convert(doc.DocumentElement);
        }

        public SecurityElement ToXml() { return mRoot; }

        static SecurityElement Convert(XmlElement e)
        {
            var s = new SecurityElement(e.Name);
            foreach (XmlAttribute a in e.Attributes) s.AddAttribute(a.Name, SecurityElement.Escape(a.Value));
            string text = null;
            foreach (XmlNode n in e.ChildNodes)
            {
                if (n is XmlElement child) s.AddChild(Convert(child));
                else if (n is XmlText || n is XmlCDataSection) text += n.Value;
            }
            if (text != null) s.Text = SecurityElement.Escape(text);
            return s;
        }
    }
}
