/*
 * Marker attribute, allowed at most once per interface, carrying no data.
 */
using System;

namespace ElreRia.Utils
{
   [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false)]
   public class SingletonAttribute : Attribute
   {
   }
}
