/*
 * Reads settings through ConfigurationManager and writes appSettings entries straight into the
 * running executable's .config file. Reads go through the cached configuration, so SetValue saves
 * the XML and then refreshes the appSettings section for later reads to see the new value.
 */
using System.Configuration;
using System.Xml;

namespace SolsaBex
{
    /// <summary>
    /// 通过对ConfigurationManager类的二次封装以操控配置文件
    /// </summary>
    public sealed class ConfigHelper
    {
        /// <summary>
        /// 读取AppSetting节点的值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetAppSettingsString(string key)
        {
            // A missing key gives null, unlike GetConnectionStringsString, which gives an empty
            // string for a missing name.
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// 读取ConnectionStrings节点的值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetConnectionStringsString(string name)
        {
            ConnectionStringSettings connSetting = ConfigurationManager.ConnectionStrings[name];
            if (connSetting != null)
            {
                return connSetting.ConnectionString;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 修改系统运行配置
        /// </summary>
        /// <param name="AppKey">对应的名称</param>
        /// <param name="AppValue">修改的值</param>
        public static void SetValue(string AppKey, string AppValue)
        {

            XmlDocument xDoc = new XmlDocument();
            // With no resolver, loading the file does not fetch external entities or DTDs.
            xDoc.XmlResolver = null;
            string Configpath = System.Windows.Forms.Application.ExecutablePath + ".config";
            xDoc.Load(Configpath);
            XmlNode xNode;
            XmlElement xElem1;
            XmlElement xElem2;
            // If the file has no appSettings element, one is appended under the root element.
            xNode = xDoc.SelectSingleNode("//appSettings") ?? xDoc.DocumentElement.AppendChild(xDoc.CreateElement("appSettings"));

            // The leading // searches the whole document, not only the appSettings node, for an
            // add element with the key.
            xElem1 = (XmlElement)xNode.SelectSingleNode("//add[@key='" + AppKey + "']");
            if (xElem1 != null)
            {
                xElem1.SetAttribute("value", AppValue);
            }
            else
            {
                xElem2 = xDoc.CreateElement("add");
                xElem2.SetAttribute("key", AppKey);
                xElem2.SetAttribute("value", AppValue);
                xNode.AppendChild(xElem2);
            }

            xDoc.Save(Configpath);
            // Without this refresh, ConfigurationManager.AppSettings would keep returning the
            // cached value until restart.
            ConfigurationManager.RefreshSection("appSettings");

        }
    }
}
