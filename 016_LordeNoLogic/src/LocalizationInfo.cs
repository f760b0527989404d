/*
 * Resolves display text for an entry, either by looking up a category and id through
 * Localizator.GetText or by calling a supplied delegate, then inserting an optional argument as
 * the {0} placeholder. The text is produced again on every read of LocalizedString, and an
 * optional description delegate is handled the same way. UniqueValue is set once at construction
 * and changes only through AsUnique.
 */
using System;
using System.Diagnostics.Contracts;

namespace LordeNo.Logic
{
  public class LocalizationInfo
  {
    private readonly Func<string> m_Delegate;
    private readonly Func<string> m_GetLocalizedDescription;
    private string m_UniqueValue;

    public LocalizationInfo(LordeNo.Localization.ECategory category, string id, Func<string> getLocalizedDescription)
    {
      Category = category;
      Id = id;
      Argument = string.Empty;
      m_GetLocalizedDescription = getLocalizedDescription;
      m_UniqueValue = Id;
    }

    public LocalizationInfo(LordeNo.Localization.ECategory category, string id)
    {
      Category = category;
      Id = id;
      Argument = string.Empty;
      m_UniqueValue = Id;
    }

    public LocalizationInfo(LordeNo.Localization.ECategory category, string id, string argument)
    {
      Category = category;
      Id = id;
      Argument = argument;
      // The unique value joins id and argument, e.g. id "Hp" with argument "3" gives "Hp.3".
      m_UniqueValue = string.Format("{0}.{1}", id, argument);
    }

    public LocalizationInfo(Func<string> getLocalizedName, Func<string> getLocalizedDescription)
      : this(getLocalizedName)
    {
      m_GetLocalizedDescription = getLocalizedDescription;
    }

    public LocalizationInfo(Func<string> getLocalizedName)
    {
      m_Delegate = getLocalizedName;
      // Category -1 marks an entry with no category, so LocalizedString returns Id instead of
      // calling GetText.
      Category = (LordeNo.Localization.ECategory)(-1);
      Argument = string.Empty;
      Id = string.Empty;

      // The delegate is called here, so it must be assigned first, and the unique value keeps the
      // text as it was at construction.
      m_UniqueValue = LocalizedString;
    }

    public LocalizationInfo(Func<string> getLocalizedName, string arg)
    {
      m_Delegate = getLocalizedName;
      Category = (LordeNo.Localization.ECategory)(-1);
      // Argument is set before LocalizedString is read below, so the stored unique value already
      // has the argument inserted.
      Argument = arg;
      Id = string.Empty;

      m_UniqueValue = LocalizedString;
    }

    public LocalizationInfo(Func<string> getLocalizedName, Func<string> getLocalizedDescription, string arg)
      : this(getLocalizedName, arg)
    {
      m_GetLocalizedDescription = getLocalizedDescription;
    }

    public LocalizationInfo(Func<string> getLocalizedName, string arg, string selector)
      : this(getLocalizedName, arg)
    {
      // Replaces the value set by the chained constructor, e.g. text "Level 2" with selector "max"
      // gives "Level 2.max".
      m_UniqueValue = string.Format("{0}.{1}", LocalizedString, selector);
    }

    public LocalizationInfo(Func<string> getLocalizedName, Func<string> getLocalizedDescription, string arg, string selector)
      : this(getLocalizedName, arg, selector)
    {
      m_GetLocalizedDescription = getLocalizedDescription;
    }

    public LordeNo.Localization.ECategory Category { get; private set; }
    public string Id { get; private set; }
    public string Argument { get; private set; }

    public string UniqueValue
    {
      get { return m_UniqueValue; }
    }

    public LocalizationInfo AsUnique(string uniqueValue)
    {
      // Returns the same instance so the call can be chained onto a constructor.
      m_UniqueValue = uniqueValue;

      return this;
    }

    public string LocalizedDescription
    {
      get
      {
        if (m_GetLocalizedDescription != null)
        {
          return m_GetLocalizedDescription();
        }

        return string.Empty;
      }
    }

    public string LocalizedString
    {
      get
      {
        if (m_Delegate != null)
        {
          string localizedName = m_Delegate();

          // Here an empty argument skips formatting, while the lookup branch below also skips an
          // argument that is only whitespace.
          if (!string.IsNullOrEmpty(Argument))
          {
            localizedName = string.Format(localizedName, Argument);
          }

          return localizedName;
        }
        else
        {
          if (-1 == (int)Category)
          {
            return Id;
          }

          if (string.IsNullOrWhiteSpace(Argument))
          {
            return LordeNo.Localization.Localizator.GetText(Category, Id);
          }
          else
          {
            return string.Format(LordeNo.Localization.Localizator.GetText(Category, Id), Argument);
          }
        }
      }
    }
  }
}
