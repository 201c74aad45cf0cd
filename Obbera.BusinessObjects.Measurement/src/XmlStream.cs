/*
 * Streams XML elements lazily from a forward-only XmlReader, yielding each element whose name
 * passes a filter as a complete XElement subtree. The reader is shared state that enumeration
 * consumes.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace Obbera.BusinessObjects.Measurement
{
    public class XmlStream
    {
        private readonly XmlReader _reader;

        public XmlStream(XmlReader reader)
        {
            _reader = reader;
        }

        public IEnumerable<XElement> ReadElements()
        {
            return ReadElements(s => true);
        }

        /// <summary>
        /// Nothing is read until enumeration starts, and a second enumeration continues from
        /// wherever the shared reader stopped.
        /// </summary>
        public IEnumerable<XElement> ReadElements(System.Func<string, bool> yieldCondition)
        {
            bool hasNode = _reader.Read();
            while (hasNode)
            {
                XmlNodeType nType = _reader.NodeType;
                // Elements that do not match are stepped into node by node, so matching elements
                // nested inside them are still found.
                if (nType == XmlNodeType.Element && yieldCondition(_reader.Name))
                {
                    // ReadFrom moves the reader past the element's end, and an extra Read here
                    // would skip the next sibling. Elements nested inside a yielded element are
                    // never yielded on their own.
                    XElement el = XNode.ReadFrom(_reader) as XElement;
                    if (el != null)
                        yield return el;
                    // After ReadFrom the reader already sits on the next node, so only end of file
                    // and the read state decide whether to go on.
                    hasNode = !_reader.EOF && _reader.ReadState == ReadState.Interactive;
                }
                else
                    hasNode = _reader.Read();
            }
        }
    }
}
