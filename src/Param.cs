/*
 * Wraps nodes of an XML description of output options so callers can walk a tree from image type
 * to compressions to color modes, and from a color mode to its error diffusions, qualities and
 * samplings. Each wrapper holds only its XmlNode. Every list property runs a fresh XPath query on
 * each read and builds new wrapper objects, so nothing is cached and edits to the document show up
 * on the next access. Display text comes from the node's "name" attribute, while the ecconv tag is
 * read from a Tags section of the same document, keyed by the node's element name.
 */
using System.Collections.Generic;
using System.Xml;

namespace ECBatch
{
    public class ParamBase
    {
        protected XmlNode _xmlNode;
        public ParamBase(XmlNode xmlNode)
        {
            _xmlNode = xmlNode;
        }

        public override string ToString()
        {
            return Common.GetTextAttribute(_xmlNode, "name");
        }

        public string ecconvTag
        {
            get
            {
                string sNodeName = _xmlNode.Name;
                // The lookup uses the element name, not the "name" attribute, so for example every
                // Quality node reads the "tag" attribute of //Tags/Quality and all qualities share
                // one tag.
                return GetEcconvTagForParam(sNodeName);
            }
        }

        /// <summary>
        /// Defaults to the "name" attribute through ToString; it is virtual so a subclass can
        /// supply a different value.
        /// </summary>
        public virtual string Value
        {
            get
            {
                return this.ToString();
            }
        }

        public string GetEcconvTagForParam(string sParamTagName)
        {
            // The leading "//" searches the whole owner document and keeps only the first match.
            // The argument is joined into the XPath text, so it must be a valid element name.
            XmlNode tagNode = _xmlNode.OwnerDocument.SelectSingleNode("//Tags/" + sParamTagName);
            return Common.GetTextAttribute(tagNode, "tag");
        }
    }

    class ImageTypeOutput : ParamBase
    {
        public ImageTypeOutput(XmlNode xmlNode) : base(xmlNode) { }

        public List<CompressionOutput> Compressions
        {
            get
            {
                //XPath
                XmlNodeList nodes = _xmlNode.SelectNodes(".//Compression");
                List<CompressionOutput> listCompressions = new List<CompressionOutput>();

                foreach (XmlNode node in nodes)
                {
                    listCompressions.Add(new CompressionOutput(node));
                }
                return listCompressions;
            }
        }

        /// <summary>
        /// If True -> Resolution attached, else not
        /// </summary>
        public bool IsResolution
        {
            get
            {
                // True as soon as any Resolution descendant exists, whatever its content or
                // attributes.
                if (_xmlNode.SelectSingleNode(".//Resolution") == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// If True -> ColorDepth attached, else not
        /// </summary>
        public bool IsColorDepth
        {
            get
            {
                if (_xmlNode.SelectSingleNode(".//ColorDepth") == null)
                    return false;

                return true;
            }
        }
    }

    class CompressionOutput : ParamBase
    {
        public CompressionOutput(XmlNode xmlNode) : base(xmlNode) { }

        public List<ColorModeOutput> ColorModes
        {
            get
            {
                //XPath
                XmlNodeList nodes = _xmlNode.SelectNodes(".//ColorMode");
                List<ColorModeOutput> listColorModes = new List<ColorModeOutput>();

                foreach (XmlNode node in nodes)
                {
                    listColorModes.Add(new ColorModeOutput(node));
                }
                return listColorModes;
            }
        }
    }

    class ColorModeOutput : ParamBase
    {
        public ColorModeOutput(XmlNode xmlNode) : base(xmlNode) { }

        public List<ErrorDiffusionOutput> ErrorDiffusions
        {
            get
            {
                //XPath
                XmlNodeList nodes = _xmlNode.SelectNodes(".//ErrorDiffusion");
                List<ErrorDiffusionOutput> listErrorDiffusions = new List<ErrorDiffusionOutput>();

                foreach (XmlNode node in nodes)
                {
                    listErrorDiffusions.Add(new ErrorDiffusionOutput(node));
                }
                return listErrorDiffusions;
            }
        }

        public List<QualityOutput> Qualities
        {
            get
            {
                //XPath
                XmlNodeList nodes = _xmlNode.SelectNodes(".//Quality");
                List<QualityOutput> listQualities = new List<QualityOutput>();

                foreach (XmlNode node in nodes)
                {
                    listQualities.Add(new QualityOutput(node));
                }
                return listQualities;
            }
        }

        public List<SamplingOutput> Samplings
        {
            get
            {
                //XPath
                XmlNodeList nodes = _xmlNode.SelectNodes(".//Sampling");
                List<SamplingOutput> listSamplings = new List<SamplingOutput>();

                foreach (XmlNode node in nodes)
                {
                    listSamplings.Add(new SamplingOutput(node));
                }
                return listSamplings;
            }
        }
    }

    class ErrorDiffusionOutput : ParamBase
    {
        public ErrorDiffusionOutput(XmlNode xmlNode) : base(xmlNode) { }
    }

    class ColorDepthOutput : ParamBase
    {
        public ColorDepthOutput(XmlNode xmlNode) : base(xmlNode) { }
    }

    class QualityOutput : ParamBase
    {
        public QualityOutput(XmlNode xmlNode) : base(xmlNode) { }
    }

    class SamplingOutput : ParamBase
    {
        public SamplingOutput(XmlNode xmlNode) : base(xmlNode) { }
    }

}
