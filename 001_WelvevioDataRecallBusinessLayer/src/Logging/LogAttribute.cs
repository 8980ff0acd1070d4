/*
 * Declares an empty attribute, allowed only on assemblies, that LogToFileAttribute extends.
 */
using System;

namespace Welvevio.DataRecall.BusinessLayer.Logging
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class LogAttribute : Attribute
    {
        public LogAttribute()
        {
        }
    }
}
