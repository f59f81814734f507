/*
 * Sets up an OSCAR service connection with a default port of 5190 and a default login host, fills
 * the supported-capability strings, and leaves those defaults out when it writes the config back
 * to XML. Both constructors fill in any port, host or capabilities still missing after the base
 * constructor runs. XObject then removes the Port and Host attributes when they equal the
 * defaults.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using CoreTypes;
using System.Collections.Generic;
using System.Custom;

namespace OscarServiceTransport
{
    class AolServiceConfig : ServiceConfig
    {
        /// <summary>
        /// Each capability entry is a space-joined list of enum names; "Features", for example,
        /// holds four names. Clearing an existing dictionary first keeps Add from throwing on
        /// duplicate keys when this is called again.
        /// </summary>
        protected override void SetDefaultCapabilities()
        {
            // Default capabilities
            if (FCapabilities == null) FCapabilities = new Dictionary<string, string>();
            else FCapabilities.Clear();

            FCapabilities.Add("Features", new[] { ServiceFeatures.CustomFormattedMessages, ServiceFeatures.PlusMessages, ServiceFeatures.OfflineMessages, ServiceFeatures.Conferencing }.Select(f => f.ToString()).Join(" "));

            FCapabilities.Add("SearchBy", new[] { ServiceFields.fEmailAddress }.Select(f => f.ToString()).Join(" "));
            FCapabilities.Add("GettingOf", new[] { ServiceFields.fContactIdentity, ServiceFields.fContactNickname, ServiceFields.fStatus, ServiceFields.fAutoReply, ServiceFields.fContactMobileDevice, ServiceFields.fGroupName, ServiceFields.fIgnoredList }.Select(f => f.ToString()).Join(" "));
        }

        internal AolServiceConfig(ServiceInfo info)
            : base(info)
        {
            FPort = 5190;
            FHost = "login.oscar.aol.com";
            SetDefaultCapabilities();
        }

        internal AolServiceConfig(XElement xConfig, ServiceInfo info)
            : base(xConfig, info)
        {
            // Only values the XML left unset (a zero port, an empty host, null capabilities) are
            // replaced, so any loaded settings take precedence.
            if (FPort == 0) FPort = 5190;
            if (String.IsNullOrEmpty(FHost)) FHost = "login.oscar.aol.com";
            if (FCapabilities == null) SetDefaultCapabilities();
        }

        public override XElement XObject
        {
            get
            {
                var xConfig = base.XObject;
                // Setting an attribute value to null removes the attribute, so default values are
                // not written out.
                if (FPort == 5190) xConfig.SetAttributeValue("Port", null);
                if (FHost == "login.oscar.aol.com") xConfig.SetAttributeValue("Host", null);
                return xConfig;
            }
        }
    }
}
