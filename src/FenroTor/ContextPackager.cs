/*
 * Builds and reads a flat XML string of named context values. ContextArgToXML wraps each
 * name/value row of a two-column array in an element under a Context root. GetValueFromContext
 * parses such a string and returns the inner XML of one child, throwing when that child is absent.
 */
using System;

namespace FenroTor
{
    public class ContextPackager
    {
        public ContextPackager()
        {
        }

        /// <summary>
        /// 把上下文参数打包成字符串
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string ContextArgToXML(string[,] context)
        {
            string xmString = "";
            xmString += @"<Context>";
            int ArgCounts = context.GetLength(0);
            for (int ArgIndex = 0; ArgIndex < ArgCounts; ArgIndex++)
            {
                // Each row becomes one element named by column 0. For example {{"User","a"}}
                // yields <Context><User>a</User></Context>.
                xmString += @"<" + context[ArgIndex, 0] + @">" + context[ArgIndex, 1] + @"</" + context[ArgIndex, 0] + @">";
            }
            xmString += @"</Context>";
            return xmString;
        }

        /// <summary>
        /// 根据名字获取上下文参数
        /// </summary>
        /// <param name="context"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetValueFromContext(string context, string name)
        {
            return GetValueFromContext(context, name, "Context");
        }

        public static string GetValueFromContext(string context, string name, string rootName)
        {
            System.Xml.XmlDocument dataDoc = new System.Xml.XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while parsing.
            dataDoc.XmlResolver = null;
            dataDoc.InnerXml = context;
            // The path is relative to the document, for example "Context/User", so only direct
            // children of the root match.
            System.Xml.XmlNode node = dataDoc.SelectSingleNode(rootName+"/" + name);
            if (node == null)
            {
                throw new Exception("在RunTimeContext里找不到属性：" + name);
            }
            return node.InnerXml;
        }
    }
}
