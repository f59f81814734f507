/*
 * Assembly-level attribute storing a configuration string, as given, in InitialConfig; one per
 * assembly, not inherited.
 */
using System;
using System.Custom;
using System.Reflection;
using System.Windows.Forms;


namespace CoreTypes
{
	[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
	public sealed class ServiceNetworkSettingsAttribute:Attribute
	{
		public ServiceNetworkSettingsAttribute(string config)
		{
			InitialConfig = config;
		}
		
		public string InitialConfig { set; get; }
	}

}
