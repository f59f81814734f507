/*
 * Resolves named strings and images from a set of ResourceManager instances held in static state.
 * Lookup always tries the default manager first, then the other registered managers in the order
 * they were added, so registration order decides which of two same-named resources wins. The
 * static constructor registers the assembly's own resources as the default, so lookups work before
 * any caller registers more. Image lookups can be redirected through aliases and come back with
 * magenta made transparent.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

namespace CoreTypes {
  public static class ResourceWrapper {
    private static ResourceManager FDefaultManager;
    /// <summary>
    /// Maps an alias to the resource name GetImage should load instead; filled only by
    /// SetResourceAlias.
    /// </summary>
    private static StringDictionary FResourceAliases;
    /// <summary>
    /// Registered managers in insertion order, without duplicates; includes the default manager.
    /// </summary>
    private static Collection<ResourceManager> FResourceManagerCollection;

    static ResourceWrapper() {
      FResourceAliases = new StringDictionary();
      FResourceManagerCollection = new Collection<ResourceManager>();
      // Goes through the setter, so the manager is also added to the collection.
      DefaultManager = Properties.Resources.ResourceManager;
    }

    /// <summary>
    /// Null is ignored; adding an already registered manager only changes the default when
    /// setDefault is true.
    /// </summary>
    public static void AddResourceManager(ResourceManager resourceManager, bool setDefault) {
      if(resourceManager == null) {
        return;
      }
      if(!FResourceManagerCollection.Contains(resourceManager)) {
        FResourceManagerCollection.Add(resourceManager);
      }
      if(setDefault) {
        FDefaultManager = resourceManager;
      }
    }
    public static void SetResourceAlias(string alias, string resource) {
      // The alias is stored only if the target name already resolves through GetObject; a later
      // call with the same alias overwrites the mapping.
      if(GetObject(resource) == null) {
        return;
      }
      FResourceAliases[alias] = resource;
    }

    public static ResourceManager DefaultManager {
      get { return FDefaultManager; }
      set {
        if(value == null) {
          return;
        }
        if(!FResourceManagerCollection.Contains(value)) {
          FResourceManagerCollection.Add(value);
        }
        FDefaultManager = value;
      }
    }

    public static object GetObject(string name) {
      // The default manager is queried first; if it yields null, the others are searched in order,
      // skipping the default so it is not asked twice, and the first non-null result wins.
      object result = FDefaultManager.GetObject(name);
      if(result == null) {
        foreach(ResourceManager manager in FResourceManagerCollection) {
          if(manager != FDefaultManager) {
            result = manager.GetObject(name);
            if(result != null) {
              break;
            }
          }
        }
      }
      return result;
    }
    public static string GetString(string name) {
      // A resource that exists but is not a string throws InvalidCastException; a missing one
      // returns null.
      return (string)GetObject(name);
    }
    public static Bitmap GetImage(string name) {
      // Aliases are applied only to images, not strings. A missing image gives null.
      Bitmap result = (Bitmap)GetObject(FResourceAliases.ContainsKey(name) ? FResourceAliases[name] : name);
      if(result != null) result.MakeTransparent(Color.Magenta);
      return result;
    }

    public static Bitmap  Warning                                { get { return GetImage("Warning")                               ; } }
    /// <summary>
    /// Builds a new blank 16x16 bitmap on every access, so each caller owns its own instance.
    /// </summary>
    public static Bitmap  EmptyBitmap                            { get { return new Bitmap(16, 16)                                ; } }
    /// <summary>
    /// The property name differs from the key: CreateAccount loads NewAccount and RemoveAccount
    /// loads DropAccount, and both go through alias lookup.
    /// </summary>
    public static Bitmap  CreateAccount                          { get { return GetImage("NewAccount")                            ; } }
    public static Bitmap  RemoveAccount                          { get { return GetImage("DropAccount")                           ; } }
    public static Bitmap  Session                                { get { return GetImage("Session")                               ; } }
    public static Bitmap  SessionUserSelected                    { get { return GetImage("SessionUserSelected")                   ; } }
    public static Bitmap  SayingBubble                           { get { return GetImage("SayingBubble")                          ; } }
    public static Bitmap  SayingBubbleBlue                       { get { return GetImage("SayingBubbleBlue")                      ; } }
    public static Bitmap  PanelBackground                        { get { return GetImage("PanelBackground")                       ; } }
    public static Bitmap  ContactListUser                        { get { return GetImage("ContactListUser")                       ; } }
    public static Bitmap  TreeViewMessageNotify                  { get { return GetImage("TreeViewMessageNotify")                 ; } }
    public static Bitmap  TreeViewContactListUser                { get { return GetImage("TreeViewContactListUser")               ; } }
    public static Bitmap  TreeViewContactListUserSelected        { get { return GetImage("TreeViewContactListUserSelected")       ; } }
    public static Bitmap  IncomingMessageBackground              { get { return GetImage("IncomingMessageBackground")             ; } }
    public static Bitmap  OutgoingMessageBackground              { get { return GetImage("OutgoingMessageBackground")             ; } }
    public static Bitmap  SessionVisualizerViewEntryHeaderBackground { get { return GetImage("SessionVisualizerViewEntryHeaderBackground");} }
  }
}
