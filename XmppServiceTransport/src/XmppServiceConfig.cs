/*
 * Holds the XMPP connection settings on top of the shared service configuration: domain, priority,
 * resource, security mode and authentication, plus the capability lists that are advertised.
 * Values come from the constructor defaults, from an XML element through the XObject setter, or
 * from a copy of another config. They are written back as XML attributes, and port, domain,
 * priority and resource are left out while they equal their defaults.
 */
using System;
using System.Collections.Generic;
using System.Custom;
using System.Linq;
using System.Xml.Linq;
using System.Net.NetworkInformation;

namespace XmppServiceTransport {
  using CoreTypes;
  using CydeRix;
  
  public class XmppServiceConfig : ServiceConfig {
    /// <summary>
    /// A null or empty value makes the Domain getter fall back to the machine's network domain.
    /// </summary>
    private string FDomain;
    private short FPriority;
    private string FResource;
    private SecurityEnum FSecurity;
    private AuthenticationsEnum FAuthentication;
  
    /// <summary>
    /// Rebuilds the capability map from scratch, removing any existing entries. Each value is a
    /// list of enum names joined with a space, e.g. Actions becomes "StatusChanged Subscribe".
    /// </summary>
    protected override void SetDefaultCapabilities() {
      if (FCapabilities == null) {
        FCapabilities = new Dictionary<string,string>();
      }
      else {
        FCapabilities.Clear();
      }

      FCapabilities.Add("Features", new ServiceFeatures[] { ServiceFeatures.Invitation, ServiceFeatures.Participants, ServiceFeatures.Subscription, ServiceFeatures.OptionsForm, ServiceFeatures.SessionParts } .Select(f => f.ToString()).Join(" "));
      FCapabilities.Add("Actions", new ServiceActions[] { ServiceActions.StatusChanged, ServiceActions.Subscribe } .Select(f => f.ToString()).Join(" "));
      FCapabilities.Add("SearchBy", new ServiceFields[] { ServiceFields.search_User, ServiceFields.search_Group, ServiceFields.search_Email, ServiceFields.search_FirstName, ServiceFields.search_LastName, ServiceFields.search_Country, ServiceFields.search_Locality, ServiceFields.search_OrgName, ServiceFields.search_OrgUnit, ServiceFields.search_User_Identifier, ServiceFields.search_User_Status, ServiceFields.search_User_Subscribed } .Select(f => f.ToString()).Join(" "));
      FCapabilities.Add("GettingOf", new ServiceFields[] { ServiceFields.search_User, ServiceFields.search_Group, ServiceFields.search_Email, ServiceFields.search_FirstName, ServiceFields.search_LastName, ServiceFields.search_Country, ServiceFields.search_Locality, ServiceFields.search_OrgName, ServiceFields.search_User_Name, ServiceFields.search_User_Nickname, ServiceFields.search_User_Birthday, ServiceFields.search_OrgUnit, ServiceFields.search_User_Identifier, ServiceFields.search_User_Language, ServiceFields.search_User_Notes, ServiceFields.search_User_LastSeen, ServiceFields.search_User_Email, ServiceFields.search_User_Address, ServiceFields.search_User_Organization, ServiceFields.search_User_Status, ServiceFields.search_User_Subscribed, ServiceFields.search_User_Picture, ServiceFields.search_Session_Identifier, ServiceFields.search_Session_Status, ServiceFields.search_Session_Category, ServiceFields.search_Session_ParticipantType, ServiceFields.search_Session_Tag, ServiceFields.search_Session_Admin, ServiceFields.search_Session_Owner, ServiceFields.search_Session_Notes } .Select(f => f.ToString()).Join(" "));
      // Identical to GettingOf except that search_User is missing, so the user field can be read
      // but not set.
      FCapabilities.Add("SettingOf", new ServiceFields[] { ServiceFields.search_Group, ServiceFields.search_Email, ServiceFields.search_FirstName, ServiceFields.search_LastName, ServiceFields.search_Country, ServiceFields.search_Locality, ServiceFields.search_OrgName, ServiceFields.search_User_Name, ServiceFields.search_User_Nickname, ServiceFields.search_User_Birthday, ServiceFields.search_OrgUnit, ServiceFields.search_User_Identifier, ServiceFields.search_User_Language, ServiceFields.search_User_Notes, ServiceFields.search_User_LastSeen, ServiceFields.search_User_Email, ServiceFields.search_User_Address, ServiceFields.search_User_Organization, ServiceFields.search_User_Status, ServiceFields.search_User_Subscribed, ServiceFields.search_User_Picture, ServiceFields.search_Session_Identifier, ServiceFields.search_Session_Status, ServiceFields.search_Session_Category, ServiceFields.search_Session_ParticipantType, ServiceFields.search_Session_Tag, ServiceFields.search_Session_Admin, ServiceFields.search_Session_Owner, ServiceFields.search_Session_Notes } .Select(f => f.ToString()).Join(" "));
    }
    
    /// <summary>
    /// These defaults must match the ones the XObject getter leaves out (port 5222, priority 1,
    /// default resource), or a saved config would reload with different values.
    /// </summary>
    public XmppServiceConfig(ServiceInfo info) : base(info) {
      FPort = 5222;
      FPriority = 1;
      FResource = DefaultResourceName;
      FSecurity = SecurityEnum.SecurityAllowed;
      FAuthentication = AuthenticationsEnum.AuthPlain;
      SetDefaultCapabilities();
    }
    
    public XmppServiceConfig(XElement xConfig, ServiceInfo info) : base(info) {
      FPort = 5222;
      FPriority = 1;
      FResource = DefaultResourceName;
      FSecurity = SecurityEnum.SecurityAllowed;
      FAuthentication = AuthenticationsEnum.AuthPlain;
      // Assigned after the defaults, so attributes present in the XML override them and missing
      // ones keep the defaults.
      XObject = xConfig;
      // Capabilities are defaulted only while still null, so any already present at this point are
      // kept.
      if (FCapabilities == null) {
        SetDefaultCapabilities();
      }
    }
    
    /// <summary>
    /// FDomain is copied raw rather than through Domain, so an unset domain stays unset and the
    /// copy still falls back to the network domain.
    /// </summary>
    public XmppServiceConfig(XmppServiceConfig origin, bool userDefined) : base(origin, userDefined) {
      FDomain = origin.FDomain;
      FPriority = origin.Priority;
      FResource = origin.Resource;
      FSecurity = origin.Security;
      FAuthentication = origin.Authentication;
    }
    
    /// <summary>
    /// The service name is compared exactly, so a different spelling or case does not count as
    /// local.
    /// </summary>
    public bool IsLocal { get { return (FService.ServiceName == "Local Network"); } }

    public string Domain { 
      // The fallback is computed on every read and never stored, so XObject still leaves Domain
      // out.
      get { return string.IsNullOrEmpty(FDomain) ? IPGlobalProperties.GetIPGlobalProperties().DomainName.ToLower() : FDomain; } 
      set { FDomain = value; }
    }
 
    public short Priority { 
      get { return FPriority; } 
      set { FPriority = value; }
    }
    
    public string Resource { 
      get { return FResource; } 
      set { FResource = value; }
    }
    /// <summary>
    /// Computed once when the type is first used, from the application name and the machine name,
    /// lowercased; e.g. app "Chat" on host "PC1" gives "chat.pc1". _Communicator must already be
    /// available at that point.
    /// </summary>
    private static readonly string FDefaultResourceName = (CommunicationServiceObject._Communicator.AppName+"."+Environment.MachineName).ToLower();
    public static string DefaultResourceName { 
      get { return FDefaultResourceName; }
    }
    
    internal SecurityEnum Security { 
      get { return FSecurity; } 
      set { FSecurity = value; }
    }

    internal AuthenticationsEnum Authentication { 
      get { return FAuthentication; } 
      set { FAuthentication = value; }
    }

    /// <summary>
    /// Security and Authentication are always written, even when they hold their default values.
    /// </summary>
    public override XElement XObject { 
      get {
        XElement result = base.XObject;
        if (FPort == 5222) {
          // Passing null removes the attribute that the base element may have written.
          result.SetAttributeValue("Port", null);
        }
        if (!string.IsNullOrEmpty(FDomain)) {
          result.SetAttributeValue("Domain", FDomain);
        }
        if (FPriority != 1) {
          result.SetAttributeValue("Priority", FPriority);
        }
        if (FResource != DefaultResourceName) {
          result.SetAttributeValue("Resource", FResource);
        }
        result.SetAttributeValue("Security", FSecurity.ToString());
        result.SetAttributeValue("Authentication", FAuthentication.ToString());
        return result;
      }
      set {
        // The base settings are loaded first, and XMPP attributes that are absent leave the
        // current field values unchanged.
        base.XObject = value;
        XAttribute aDomain = value.Attribute("Domain");
        XAttribute aPriority = value.Attribute("Priority");
        XAttribute aResource = value.Attribute("Resource");
        XAttribute aSecurity = value.Attribute("Security");

        // An attribute named Auth is accepted when Authentication is missing, but the getter only
        // ever writes Authentication.
        XAttribute aAuthentication = value.Attribute("Authentication") ?? value.Attribute("Auth");

        if (aDomain != null)   { FDomain     = (string)aDomain; }
        // The value is read as an int and then cast to short; text that is not an integer makes
        // the int conversion throw a FormatException.
        if (aPriority != null) { FPriority   = (short)(int)aPriority; }
        if (aResource != null) { FResource   = (string)aResource; }
        // Enum.Parse here is case-sensitive and throws an ArgumentException when the name is not a
        // member of the enum.
        if (aSecurity != null) { FSecurity   = (SecurityEnum)Enum.Parse(typeof(SecurityEnum), (string)aSecurity); }
        if (aAuthentication != null) { FAuthentication = (AuthenticationsEnum)Enum.Parse(typeof(AuthenticationsEnum), (string)aAuthentication); }
      }
    }

    /// <summary>
    /// True only for NTLM authentication with the current user's credentials; every other mode
    /// returns false.
    /// </summary>
    public override bool AuthCurrentUser { get { return (Authentication == AuthenticationsEnum.AuthNTLMCurrentUser); } }

  }
}
