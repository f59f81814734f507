/*
 * Holds the descriptive data of one communication service: names, login hints, vendor URLs and
 * protocol details, plus the configurations registered for it. The data is loaded from and saved
 * to a "Service" XML element. The login label properties fall back through a chain: LoginCaption
 * uses LoginAlias, which uses LoginPrefix, which uses ServiceName, so a service that defines only
 * its name still shows a label. Configurations are stored by name through AddConfig and
 * RemoveConfig and written as child elements by XObject or, for a chosen subset, by
 * GetXLiteObject. GoVendorPage opens one of the vendor URLs.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

namespace CoreTypes
{
    public class ServiceInfo
    {
        CommunicationServiceObjectBase FDriver;

        /// <summary>
        /// All text fields start as "", so an attribute that is never loaded reads as empty rather
        /// than null.
        /// </summary>
        string FCulture = "";
        string FHomePage = "";
        string FLoginAlias = "";
        string FLoginSample = "";
        string FLoginPrefix = "";
        string FLoginCaption = "";
        string FProfileUrl = "";
        string FRegisterUrl = "";
        string FPasswordUrl = "";
        string FAccountUrl = "";
        string FServiceName = "";
        string FDescription = "";
        string FProtocolName = "";
        string FProtocolVersion = "";
        /// <summary>
        /// Keyed by ServiceConfig.Name, so a service holds at most one config per name.
        /// </summary>
        Dictionary<string, ServiceConfig> FConfigurations = new Dictionary<string, ServiceConfig>();

        /// <summary>
        /// Copies through the public getters, so resolved fallbacks are stored as explicit values.
        /// If the original sets only Name "Foo", the copy's prefix and caption both become "Foo".
        /// Culture, login alias, login sample, profile URL and configurations are not copied and
        /// keep their empty defaults.
        /// </summary>
        public ServiceInfo(ServiceInfo original)
        {
            FHomePage = original.HomePage;
            FServiceName = original.ServiceName;
            FDescription = original.Description;
            FRegisterUrl = original.RegisterUrl;
            FPasswordUrl = original.PasswordUrl;
            FAccountUrl = original.AccountUrl;
            FLoginPrefix = original.LoginPrefix;
            FLoginCaption = original.LoginCaption;
            FProtocolName = original.ProtocolName;
            FProtocolVersion = original.ProtocolVersion;
            FDriver = original.Driver;
        }

        public ServiceInfo(CommunicationServiceObjectBase driver, XElement xInfo)
        {
            FDriver = driver;
            // The XObject setter fills the fields from the element's attributes; a null element
            // leaves every field empty.
            XObject = xInfo;
        }

        public string Culture
        {
            // Always returned in lower case, whatever case was stored or loaded.
            get { return FCulture.ToLower(); }
            set { FCulture = value; }
        }
        public string HomePage
        {
            get { return FHomePage; }
            set { FHomePage = value; }
        }
        public string LoginAlias
        {
            get
            {
                // An empty alias falls back to LoginPrefix and, through it, possibly to
                // ServiceName.
                if(!string.IsNullOrEmpty(FLoginAlias))
                    return FLoginAlias;
                else
                    return LoginPrefix;
            }
            set { FLoginAlias = value; }
        }
        public string LoginSample
        {
            get { return FLoginSample; }
            set { FLoginSample = value; }
        }
        public string LoginPrefix
        {
            get
            {
                // An empty prefix falls back to ServiceName.
                if(!string.IsNullOrEmpty(FLoginPrefix))
                    return FLoginPrefix;
                else
                    return ServiceName;
            }
            set { FLoginPrefix = value; }
        }
        public string LoginCaption
        {
            get
            {
                // The last link of the chain. Example: with only Name="Foo" set, the caption
                // resolves through alias and prefix to "Foo".
                if(!string.IsNullOrEmpty(FLoginCaption))
                    return FLoginCaption;
                else
                    return LoginAlias;
            }
            set { FLoginCaption = value; }
        }
        public string ServiceName
        {
            get
            {
                // A null name is normalised to "" and stored, so callers never get null from this
                // getter.
                if(FServiceName == null)
                    FServiceName = "";
                return FServiceName;
            }
            set { FServiceName = value; }
        }
        public string Description
        {
            get { return FDescription; }
            set { FDescription = value; }
        }
        public string ProfileUrl
        {
            get { return FProfileUrl; }
            set { FProfileUrl = value; }
        }
        public string RegisterUrl
        {
            get { return FRegisterUrl; }
            set { FRegisterUrl = value; }
        }
        public string PasswordUrl
        {
            get { return FPasswordUrl; }
            set { FPasswordUrl = value; }
        }
        public string AccountUrl
        {
            get { return FAccountUrl; }
            set { FAccountUrl = value; }
        }
        public string ProtocolName
        {
            get { return FProtocolName; }
            set { FProtocolName = value; }
        }
        public string ProtocolVersion
        {
            get { return FProtocolVersion; }
            set { FProtocolVersion = value; }
        }

        /// <summary>
        /// The getter writes the raw fields, not their fallbacks, so a round trip keeps unset
        /// values unset.
        /// </summary>
        public virtual XElement XObject
        {
            get
            {
                XElement xInfo = new XElement("Service");
                // Name is always written, even when empty; the other attributes appear only when
                // they are non-empty.
                xInfo.SetAttributeValue("Name", FServiceName);
                if(!string.IsNullOrEmpty(FHomePage)) xInfo.SetAttributeValue("HomePage", FHomePage);
                if(!string.IsNullOrEmpty(FLoginAlias)) xInfo.SetAttributeValue("LoginAlias", FLoginAlias);
                if(!string.IsNullOrEmpty(FLoginSample)) xInfo.SetAttributeValue("LoginSample", FLoginSample);
                if(!string.IsNullOrEmpty(FLoginPrefix)) xInfo.SetAttributeValue("LoginPrefix", FLoginPrefix);
                if(!string.IsNullOrEmpty(FLoginCaption)) xInfo.SetAttributeValue("LoginCaption", FLoginCaption);
                if(!string.IsNullOrEmpty(FDescription)) xInfo.SetAttributeValue("Description", FDescription);
                if(!string.IsNullOrEmpty(FProfileUrl)) xInfo.SetAttributeValue("ProfileUrl", FProfileUrl);
                if(!string.IsNullOrEmpty(FRegisterUrl)) xInfo.SetAttributeValue("RegisterUrl", FRegisterUrl);
                if(!string.IsNullOrEmpty(FPasswordUrl)) xInfo.SetAttributeValue("PasswordUrl", FPasswordUrl);
                if(!string.IsNullOrEmpty(FAccountUrl)) xInfo.SetAttributeValue("AccountUrl", FAccountUrl);
                if(!string.IsNullOrEmpty(FProtocolName)) xInfo.SetAttributeValue("ProtocolName", FProtocolName);
                if(!string.IsNullOrEmpty(FProtocolVersion)) xInfo.SetAttributeValue("ProtocolVersion", FProtocolVersion);
                if(!string.IsNullOrEmpty(FCulture)) xInfo.SetAttributeValue("Culture", FCulture);
                //add configuration options
                foreach(KeyValuePair<string, ServiceConfig> kv in FConfigurations)
                {
                    // Each registered configuration adds its own element as a child of Service.
                    xInfo.Add(kv.Value.XObject);
                }
                //return full element
                return xInfo;
            }
            set
            {
                // A null element is ignored and every field stays as it was.
                if(value == null) return;
                XAttribute Service = value.Attribute("Name");
                XAttribute Culture = value.Attribute("Culture");
                XAttribute Description = value.Attribute("Description");
                XAttribute HomePage = value.Attribute("HomePage");
                XAttribute LoginAlias = value.Attribute("LoginAlias");
                XAttribute LoginSample = value.Attribute("LoginSample");
                XAttribute LoginPrefix = value.Attribute("LoginPrefix");
                XAttribute LoginCaption = value.Attribute("LoginCaption");
                XAttribute ProfileUrl = value.Attribute("ProfileUrl");
                XAttribute RegisterUrl = value.Attribute("RegisterUrl");
                XAttribute PasswordUrl = value.Attribute("PasswordUrl");
                XAttribute AccountUrl = value.Attribute("AccountUrl");
                XAttribute ProtocolName = value.Attribute("ProtocolName");
                XAttribute ProtocolVersion = value.Attribute("ProtocolVersion");
                XAttribute DefaultNamespace = value.Attribute("DefaultNamespace");

                // Only attributes present in the element overwrite fields, so loading a partial
                // element keeps earlier values for the rest. FConfigurations is not changed by
                // this setter.
                if(Service != null) FServiceName = (string)Service;
                if(Description != null) FDescription = (string)Description;
                if(HomePage != null) FHomePage = (string)HomePage;
                if(Culture != null) FCulture = (string)Culture;
                if(LoginAlias != null) FLoginAlias = (string)LoginAlias;
                if(LoginSample != null) FLoginSample = (string)LoginSample;
                if(LoginPrefix != null) FLoginPrefix = (string)LoginPrefix;
                if(LoginCaption != null) FLoginCaption = (string)LoginCaption;
                if(ProfileUrl != null) FProfileUrl = (string)ProfileUrl;
                if(RegisterUrl != null) FRegisterUrl = (string)RegisterUrl;
                if(PasswordUrl != null) FPasswordUrl = (string)PasswordUrl;
                if(AccountUrl != null) FAccountUrl = (string)AccountUrl;
                if(ProtocolName != null) FProtocolName = (string)ProtocolName;
                if(ProtocolVersion != null) FProtocolVersion = (string)ProtocolVersion;
            }
        }

        public ServiceConfig[] Configurations
        { get { return FConfigurations.Values.ToArray(); } }

        public CommunicationServiceObjectBase Driver
        {
            get { return FDriver; }
            internal set { FDriver = value; }
        }
        /// <summary>
        /// Returns XML data object representing this service but just with required configurations
        /// </summary>
        /// <param name="configs">collection of required configurations</param>
        public virtual XElement GetXLiteObject(IEnumerable<ServiceConfig> configs)
        {
            // Same root element and Name as XObject, but with none of the other attributes and
            // with only the configurations passed in, not the registered ones.
            XElement xInfo = new XElement("Service");
            xInfo.SetAttributeValue("Name", FServiceName);
            //add configuration options
            foreach(ServiceConfig c in configs)
                xInfo.Add(c.XObject);
            //return full element
            return xInfo;
        }


        public override string ToString()
        {
            return ServiceName;
        }

        public void GoVendorPage(VendorPage page)
        {
            // Opens the matching URL through the shell. Any other page value does nothing, and
            // ProfileUrl has no case here.
            switch(page)
            {
                case VendorPage.Home:
                    System.Custom.Shell.OpenUrl(HomePage);
                    break;

                case VendorPage.Register:
                    System.Custom.Shell.OpenUrl(RegisterUrl);
                    break;

                case VendorPage.Account:
                    System.Custom.Shell.OpenUrl(AccountUrl);
                    break;

                case VendorPage.Password:
                    System.Custom.Shell.OpenUrl(PasswordUrl);
                    break;

            }
        }

        internal void AddConfig(ServiceConfig config)
        {
            // Adding a config whose name is already registered replaces the earlier one.
            FConfigurations[config.Name] = config;
        }

        internal void RemoveConfig(ServiceConfig config)
        {
            // Removes the entry by name alone, so a different instance with the same name is
            // removed too. An unknown name does nothing.
            FConfigurations.Remove(config.Name);
        }
    }
}
