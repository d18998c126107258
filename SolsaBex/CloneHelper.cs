/*
 * Makes a shallow copy of an object by creating a new instance of its runtime type and copying
 * each public, writable, non-indexed property value across, so reference-typed values end up
 * shared between original and copy.
 */
using System;
using System.Reflection;

namespace SolsaBex
{
    /// <summary>
    /// 克隆类
    /// </summary>
    public sealed class CloneHelper
    {  
         
        /// <summary>
        /// 克隆对象(浅复制，逐个复制属性值)
        /// </summary>
        /// <param name="cloneObj"></param>
        /// <returns></returns>
        public static object Clone(object cloneObj)
        {
            try
            {
             
                Type type = cloneObj.GetType();
                // The runtime type needs a public parameterless constructor; a null argument fails
                // earlier, at GetType. Any failure is rethrown to the caller.
                object retobj = Activator.CreateInstance(type);

                foreach (PropertyInfo property in type.GetProperties())
                {
                    if (!property.CanWrite || property.GetIndexParameters().Length > 0) continue;
                    object originalValue = property.GetValue(cloneObj, null);
                    property.SetValue(retobj, originalValue, null);
                }



                return retobj;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
