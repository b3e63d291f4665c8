// Stand-in for MSXML2, the Windows COM XML library (IDCardReader.BytesToBase64Text). Called members only.
using System;

namespace MSXML2
{
    public interface IXMLDOMElement
    {
        string dataType { get; set; }
        object nodeTypedValue { get; set; }
        string text { get; }
    }

    public class DOMDocumentClass
    {
        public IXMLDOMElement createElement(string tagName)
        {
            return new Element();
        }

        private class Element : IXMLDOMElement
        {
            public string dataType { get; set; }
            public object nodeTypedValue { get; set; }

            public string text
            {
                get
                {
                    byte[] bytes = nodeTypedValue as byte[];
                    // Only bin.base64 is encoded here; other data types fall back to
                    // Convert.ToString, unlike MSXML.
                    return dataType == "bin.base64" && bytes != null ? Convert.ToBase64String(bytes) : Convert.ToString(nodeTypedValue);
                }
            }
        }
    }
}
