// Stand-in for Outlook, the host program that ExtractEmailsPhonePst drives through automation.
// It reads no .pst format: AddStore(path) opens the store put for that path in Stores, or makes
// an empty one there. Only the members that ExtractEmailsPhonePst calls are here.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
  public class Application
  {
    NameSpace mapi = new NameSpace();

    public NameSpace GetNamespace(string type)
    {
      return mapi;
    }
  }

  public class NameSpace
  {
    /// <summary>
    /// The stores on disk, keyed by path: the root folder of each.
    /// </summary>
    public static readonly Dictionary<string, MAPIFolder> Stores = new Dictionary<string, MAPIFolder>();

    public NameSpace Session { get { return this; } }

    public Folders Folders { get; } = new Folders();

    public void Logon(string profile, string password, bool showDialog, bool newSession)
    {
    }

    public void AddStore(string path)
    {
      MAPIFolder root;
      if (!Stores.TryGetValue(path, out root))
      {
        root = new MAPIFolder();
        Stores.Add(path, root);
      }
      Folders.Add(root);
    }

    public void RemoveStore(MAPIFolder folder)
    {
      Folders.Remove(folder);
    }
  }

  public class Folders : List<MAPIFolder>
  {
    public MAPIFolder GetLast()
    {
      return Count == 0 ? null : this[Count - 1];
    }
  }

  public class MAPIFolder
  {
    public Items Items { get; } = new Items();
    public Folders Folders { get; } = new Folders();
  }

  public class Items : List<object>
  {
  }

  public class MailItem
  {
    public string Body { get; set; }
    public string SenderEmailAddress { get; set; }
  }
}
