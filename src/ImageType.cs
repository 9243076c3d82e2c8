using System.Collections.Generic;
using System.Xml;

namespace ECBatch
{
    /// <summary>
    /// This class is used for read ImageTypesOutput.xml i.e. all the output raster types that lead to Format parmas in Filepair
    /// </summary>
    class ImageTypesOutput
    {
        XmlDocument xmlDoc = null;

        public void Load(string sXmlPath)
        {
            xmlDoc = new XmlDocument();
            xmlDoc.Load(sXmlPath);
        }

        /// <summary>
        /// Load must run first. Each get builds a new list from the root's direct ImageType
        /// children and is empty when there are none.
        /// </summary>
        public List<ImageTypeOutput> ImageTypes
        {
            get
            {
                //XPath
                XmlNodeList nodes = xmlDoc.DocumentElement.SelectNodes("./ImageType");
                List<ImageTypeOutput> listImageTypes = new List<ImageTypeOutput>();

                foreach (XmlNode node in nodes)
                {
                    listImageTypes.Add(new ImageTypeOutput(node));
                }
                return listImageTypes;
            }
        }
    }
}
