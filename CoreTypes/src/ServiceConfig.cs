/*
 * Holds one service connection setup (name, host, port, gateway flag and a capability table) that
 * belongs to a ServiceInfo, and round-trips it through a Configuration XML element. A ReadOnly
 * attribute in that XML makes the public setters silently ignore changes. Capabilities are kept as
 * space-separated name lists under keys such as Actions, Features, SearchBy, GettingOf and
 * SettingOf. The Supports* queries treat a missing table or key as unrestricted and otherwise
 * match names as case-insensitive substrings. The cloning constructor copies an existing
 * configuration into an editable one.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Custom;

namespace CoreTypes
{
    /// <summary>
    /// The class is base implementation of a service configuration.
    /// <para/>
    /// Consider storing any data specific for the service driver in the derived class.
    /// For example: the service PORT, the service HOST NAME.
    /// </summary>
    public class ServiceConfig
    {
        protected string FName;
        protected string FHost;
        protected UInt16 FPort;
        /// <summary>
        /// Set only from the ReadOnly XML attribute; once true, the property setters below do
        /// nothing.
        /// </summary>
        protected bool FReadOnly;
        protected bool FViaGateway;
        protected ServiceInfo FService;
        /// <summary>
        /// Maps a capability key to a space-separated list of names; null means every Supports*
        /// query answers true.
        /// </summary>
        protected Dictionary<string, string> FCapabilities;

        /// <summary>
        /// Defaults to true; the XML form records it only when it is false.
        /// </summary>
        protected bool FUserDefined = true;

        protected virtual void SetDefaultCapabilities()
        {
            // Creates the table on first use and otherwise clears it, so afterwards only the
            // GettingOf entry remains.
            if (FCapabilities == null) FCapabilities = new Dictionary<string, string>();
            else                       FCapabilities.Clear();

            // supporting of GettingOf operation
            FCapabilities.Add("GettingOf", new ServiceFields[]
            {
                ServiceFields.Id,
            }.
                Select(f => f.ToString()).
                Join(" "));
        }

        /// <summary>
        /// Leaves name, host and port empty and the capability table null, so every Supports* check
        /// passes.
        /// </summary>
        public ServiceConfig(ServiceInfo info)
        {
            FService = info;
        }

        public ServiceConfig(XElement xConfig, ServiceInfo info)
        {
            FService = info;
            // The service is set first because the XObject setter does not touch it; only
            // attributes present in xConfig are applied.
            XObject = xConfig;
        }

        /// <summary>
        /// This constructor clones the parent config.
        /// </summary>
        public ServiceConfig(ServiceConfig origin, bool userDefined)
        {
            // ReadOnly is not copied, so the clone starts editable, and UserDefined comes from the
            // argument.
            FPort = origin.Port;
            FHost = origin.Host;
            FService = origin.Service;
            FUserDefined = userDefined;
            FViaGateway = origin.ViaGateway;

            // origin.ToString() falls back to the service name, so a config named "Work" becomes
            // "Work_copy" and an unnamed one becomes its service name plus "_copy".
            FName = origin.ToString() + "_copy";

            // The copy is a new dictionary, so later capability edits on either config do not
            // affect the other.
            if (origin.FCapabilities != null)
                FCapabilities = new Dictionary<string, string>(origin.FCapabilities);
        }

        public override string ToString()
        {
            // Name never returns null, so only an empty name falls back to the service name.
            return String.IsNullOrEmpty(Name) ? Service.ServiceName : Name;
        }

        #region IServiceConfig Member

        public string Name
        {
            get { return FName ?? ""; }
            set 
            {
                // Changes are dropped without an error while ReadOnly; the same guard applies to
                // the Host, Port, ViaGateway and Service setters.
                if (ReadOnly)
                    return;

                FName = value;
            }
        }

        public string Host
        {
            get { return FHost; }
            set
            {
                if (ReadOnly)
                    return;

                FHost = value;
            }
        }

        public UInt16 Port
        {
            get { return FPort; }
            set
            {
                if (ReadOnly)
                    return;

                FPort = value;
            }
        }

        public bool ReadOnly
        {
            get { return FReadOnly; }
        }

        public bool ViaGateway
        {
            get { return FViaGateway; }
            set 
            {
                if (ReadOnly)
                    return;

                FViaGateway = value; 
            }
        }

        public bool UserDefined
        {
            get { return FUserDefined; }
        }

        public ServiceInfo Service
        {
            get { return FService; }
            set 
            {
                // Moves the config between services: it is removed from the current service and
                // added to the new one, so both must be non-null. Assigning the same service does
                // nothing.
                if (ReadOnly || FService == value)
                    return;

                FService.RemoveConfig(this);
                FService = value; 
                FService.AddConfig(this);
            }
        }

        public string TransportString
        {
            // Joins service name, driver assembly name and Name with semicolons; with an empty
            // name the string ends in ";".
            get { return FService.ServiceName + ";" + FService.Driver.AssemblyName + ";" + Name; }
        }

        public virtual XElement XObject
        {
            get
            {
                XElement xConfig = new XElement("Configuration");

                // Only non-default values are written: an empty name or host, port 0, ReadOnly
                // false, ViaGateway false and UserDefined true leave no attribute.
                if (!String.IsNullOrEmpty(FName))
                    xConfig.SetAttributeValue("Name", FName);

                if (!String.IsNullOrEmpty(FHost))
                    xConfig.SetAttributeValue("Host", FHost);

                if (FPort > 0)
                    xConfig.SetAttributeValue("Port", FPort);

                if (ReadOnly)
                    xConfig.SetAttributeValue("ReadOnly", ReadOnly);

                if (FViaGateway)
                    xConfig.SetAttributeValue("ViaGateway", FViaGateway);

                if (!FUserDefined)
                    xConfig.SetAttributeValue("UserDefined", FUserDefined);

                if (FCapabilities != null && FCapabilities.Count > 0)
                {
                    // Only these five keys are written; any other key in the table is left out of
                    // the XML form.
                    XElement capabilities = new XElement("Supports");

                    if (FCapabilities.ContainsKey("Features"))
                        capabilities.SetAttributeValue("Features", FCapabilities["Features"]);
                    if (FCapabilities.ContainsKey("Actions"))
                        capabilities.SetAttributeValue("Actions", FCapabilities["Actions"]);
                    if (FCapabilities.ContainsKey("SearchBy"))
                        capabilities.SetAttributeValue("SearchBy", FCapabilities["SearchBy"]);
                    if (FCapabilities.ContainsKey("GettingOf"))
                        capabilities.SetAttributeValue("GettingOf", FCapabilities["GettingOf"]);
                    if (FCapabilities.ContainsKey("SettingOf"))
                        capabilities.SetAttributeValue("SettingOf", FCapabilities["SettingOf"]);

                    xConfig.Add(capabilities);
                }

                return xConfig;
            }
            set
            {
                if (value == null)
                    return;

                XAttribute xName = value.Attribute("Name");
                XAttribute xHost = value.Attribute("Host");
                XAttribute xPort = value.Attribute("Port");
                XAttribute xReadOnly = value.Attribute("ReadOnly");
                XAttribute xViaGateway = value.Attribute("ViaGateway");
                XAttribute xUserDef = value.Attribute("UserDefined");

                // Each field is overwritten only when its attribute is present, so fields missing
                // from the element keep what they held before.
                if (xName != null)
                    FName = (string)xName;

                if (xHost != null)
                    FHost = (string)xHost;

                // Read as an int, then narrowed to UInt16.
                if (xPort != null)
                    FPort = (UInt16)(int)xPort;

                // Loading can switch ReadOnly on, because this setter is not guarded by it.
                if (xReadOnly != null)
                    FReadOnly = (bool)xReadOnly;

                if (xViaGateway != null)
                    FViaGateway = (bool)xViaGateway;

                if (xUserDef != null)
                    FUserDefined = (bool)xUserDef;

                // Capabilities, unlike the attributes above, are replaced as a whole: without a
                // Supports element the table becomes null, which makes every Supports* query
                // return true.
                if (FCapabilities != null)
                    FCapabilities.Clear();

                XElement xCapabilities = value.Element("Supports");
                if (xCapabilities != null)
                {
                    if (FCapabilities == null)
                        FCapabilities = new Dictionary<string, string>();

                    XAttribute xFeatures = xCapabilities.Attribute("Features");
                    XAttribute xActions  = xCapabilities.Attribute("Actions");
                    XAttribute xSearchBy = xCapabilities.Attribute("SearchBy");
                    XAttribute xGettingOf = xCapabilities.Attribute("GettingOf");
                    XAttribute xSettingOf = xCapabilities.Attribute("SettingOf");

                    // Add cannot meet a duplicate key here, because the table was just cleared or
                    // created.
                    if (xFeatures != null)
                        FCapabilities.Add("Features", xFeatures.Value);
                    if (xActions != null)
                        FCapabilities.Add("Actions", xActions.Value);
                    if (xSearchBy != null)
                        FCapabilities.Add("SearchBy", xSearchBy.Value);
                    if (xGettingOf != null)
                        FCapabilities.Add("GettingOf", xGettingOf.Value);
                    if (xSettingOf != null)
                        FCapabilities.Add("SettingOf", xSettingOf.Value);
                }
                else FCapabilities = null;
            }
        }

        public virtual bool AuthCurrentUser
        {
            // Base configs report false; derived configs may override it.
            get { return false; }
        }

        public virtual bool SupportsAction(ServiceActions action)
        {
            // A missing table or a missing Actions key means no restriction is known, so every
            // action counts as supported.
            if (FCapabilities == null || !FCapabilities.ContainsKey("Actions"))
                return true;

            // Substring match ignoring case: with Actions "TXTMSG STATUS", TXTMSG gives true. A
            // name that occurs inside a longer listed name also matches.
            return FCapabilities["Actions"].
                ToLower().
                Contains(action.ToString().ToLower());
        }

        /// <summary>
        /// Returns true, if the search by this field gives accurate results.
        /// </summary>
        public virtual bool SupportsSearchBy(ServiceFields field)
        {
            // Same rule as SupportsAction, applied to the SearchBy list.
            if (FCapabilities == null || !FCapabilities.ContainsKey("SearchBy"))
                return true;

            return FCapabilities["SearchBy"].
                ToLower().
                Contains(field.ToString().ToLower());
        }

        /// <summary>
        /// Returns true, the user data reading capabilities of the service
        /// are accurate for this field.
        /// </summary>
        public virtual bool SupportsGettingOf(ServiceFields field)
        {
            // Same lookup on the GettingOf list; SetDefaultCapabilities limits that list to Id.
            if (FCapabilities == null || !FCapabilities.ContainsKey("GettingOf"))
                return true;

            return FCapabilities["GettingOf"].
                ToLower().
                Contains(field.ToString().ToLower());
        }

        /// <summary>
        /// Returns true, the user data changings capabilities of the service
        /// are accurate for this field.
        /// </summary>
        public virtual bool SupportsSettingOf(ServiceFields field)
        {
            // Same lookup on the SettingOf list.
            if (FCapabilities == null || !FCapabilities.ContainsKey("SettingOf"))
                return true;

            return FCapabilities["SettingOf"].
                ToLower().
                Contains(field.ToString().ToLower());
        }

        /// <summary>
        /// Returns true, if the service supports the specified feature.
        /// </summary>
        public virtual bool SupportsFeature(ServiceFeatures feature)
        {
            if (FCapabilities == null || !FCapabilities.ContainsKey("Features"))
                return true;

            return FCapabilities["Features"].
                ToLower().
                Contains(feature.ToString().ToLower());
        }

        public virtual void AddCapabilityValue(string cap, string val)
        {
            // Needs an existing table, and a missing key is not created. The containment test is a
            // case-sensitive substring check, and new names go to the front: adding "Nick" to "Id"
            // gives "Nick Id".
            if (FCapabilities.ContainsKey(cap) && !FCapabilities[cap].Contains(val))
                FCapabilities[cap] = FCapabilities[cap].Insert(0, val + " ");
        }

        public virtual void RemoveCapabilityValue(string cap, string val)
        {
            // Needs an existing table; a null or empty value empties the whole list instead of
            // removing one name.
            if (FCapabilities.ContainsKey(cap))
                if (String.IsNullOrEmpty(val))
                    FCapabilities[cap] = "";
                else
                {
                    // Removes the value where it stands as a whole name, so "Id" leaves "Idle"
                    // alone. Double spaces are collapsed and the ends are trimmed, so removing
                    // "Nick" from "Id Nick Mail" gives "Id Mail".
                    FCapabilities[cap] = (" " + FCapabilities[cap] + " ").Replace(" " + val + " ", " ");
                    FCapabilities[cap] = FCapabilities[cap].Replace("  ", " ");
                    FCapabilities[cap] = FCapabilities[cap].TrimIgnoreNull();
                }
        }

        #endregion
    }
}
