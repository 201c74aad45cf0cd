using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using Obbera.Base;
using Obbera.Report.Plugin;

namespace Obbera.Report
{
    /// <summary>
    /// Imports the ObberaReportPlugin implementations from the plugin dlls and provides the plugin data to the main reporting dll.
    /// </summary>
    public class ReportPluginManager
    {
        /// <summary>
        /// all found plugins as key-value pairs. key = measure type, value= the plugin instance for this device
        /// </summary>
        private Dictionary<int, ObberaReportPlugin> m_plugins;

        /// <summary>
        /// c'tor
        /// </summary>
        public ReportPluginManager()
        {
            //init
            m_plugins = new Dictionary<int, ObberaReportPlugin>();

            //get the the full path of the assembly
            FileInfo fileInfoAssemblyFile = new FileInfo(this.GetType().Assembly.Location);

            //get the directory info of this directory
            DirectoryInfo dirInfoReportPluginPath = new DirectoryInfo(fileInfoAssemblyFile.DirectoryName);

            //get all the files starting with 'ReportPlugin' ending with '.dll' (the plugin dlls)
            foreach (FileInfo fileInfoReportPlugin in dirInfoReportPluginPath.GetFiles("ReportPlugin*.dll"))
            {
                Assembly a = Assembly.LoadFrom(fileInfoReportPlugin.FullName);
                //Enumerate all types
                foreach (Type type in a.GetTypes())
                {
                    if (!type.IsAbstract)
                    {
                        //get the base class
                        var baseType = type.BaseType;
                        //Ignore types derived directly from system types
                        if (baseType.ToString().StartsWith("System."))
                            continue;

                        //check if the class is derived from the base class: ObberaReportPlugin
                        if (baseType.Equals(typeof(ObberaReportPlugin)))
                        {
                            //create an instance of ObberaReportPlugin-derived class
                            object o = Activator.CreateInstance(type);
                            ObberaReportPlugin plugin = (ObberaReportPlugin)o;
                            m_plugins.Add(plugin.MeasureType, plugin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Triggers the calculation of computed values in the Plugin. (if exists)
        /// </summary>
        /// <param name="iMeasureType">The measure type.</param>
        /// <param name="fields">A field list.</param>
        public void GetDataFromPlugin(int iMeasureType, FieldList fields)
        {
            ObberaReportPlugin plugin = null;
            if (!m_plugins.TryGetValue(iMeasureType, out plugin))
                return; //found no plugin

            //make a copy to a generic dictionary
            Dictionary<string, string> dicOrg = new Dictionary<string, string>();
            for (int i = 0; i < fields.Count; i++)
            {
                dicOrg.Add(fields.GetFieldName(i), fields.GetField(i));
            }
            
            //give it to the plugin - and get back the new computed values
            Dictionary<string, string> dicPlugin = plugin.GetValues(dicOrg);

            //merge input data from plugin with existing data from main dll
            if (dicPlugin != null)
            {
                foreach (KeyValuePair<string, string> kvp in dicPlugin)
                    fields.SetField(kvp.Key, kvp.Value);
            }
        }
    }
}
