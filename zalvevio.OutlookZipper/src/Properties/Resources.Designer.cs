using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace zalvevio.OutlookZipper.Properties
{
  /// <summary>
  /// Strongly typed access to the localized strings.
  /// </summary>
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
  [DebuggerNonUserCode]
  internal class Resources
  {
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    internal Resources()
    {
    }

    /// <summary>
    /// Cached resource manager of this class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (resourceMan == null)
        {
          resourceMan = new ResourceManager("zalvevio.OutlookZipper.Properties.Resources", typeof(Resources).Assembly);
        }
        return resourceMan;
      }
    }

    /// <summary>
    /// Culture used for the lookups.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get
      {
        return resourceCulture;
      }
      set
      {
        resourceCulture = value;
      }
    }

    internal static string FeatureMultipleFilesNotLicensed
    {
      get
      {
        return ResourceManager.GetString("FeatureMultipleFilesNotLicensed", resourceCulture);
      }
    }

    internal static string FeatureNotLicensedTitle
    {
      get
      {
        return ResourceManager.GetString("FeatureNotLicensedTitle", resourceCulture);
      }
    }

    internal static string InfoInvalidLicense
    {
      get
      {
        return ResourceManager.GetString("InfoInvalidLicense", resourceCulture);
      }
    }

    internal static string InfoValidLicense
    {
      get
      {
        return ResourceManager.GetString("InfoValidLicense", resourceCulture);
      }
    }

    internal static string MenuCreateZip
    {
      get
      {
        return ResourceManager.GetString("MenuCreateZip", resourceCulture);
      }
    }

    internal static string MenuLicensing
    {
      get
      {
        return ResourceManager.GetString("MenuLicensing", resourceCulture);
      }
    }

    internal static string MenuManagePasswords
    {
      get
      {
        return ResourceManager.GetString("MenuManagePasswords", resourceCulture);
      }
    }

    internal static string MenuSettings
    {
      get
      {
        return ResourceManager.GetString("MenuSettings", resourceCulture);
      }
    }

    internal static string ProgressMessageLoadingPassword
    {
      get
      {
        return ResourceManager.GetString("ProgressMessageLoadingPassword", resourceCulture);
      }
    }

    /// <summary>
    /// Looks up the localized message of the progress dialog shown while passwords are loaded.
    /// </summary>
    internal static string ProgressMessageLoadingPasswords
    {
      get
      {
        return ResourceManager.GetString("ProgressMessageLoadingPasswords", resourceCulture);
      }
    }

    internal static string ProgressMessageUpdatingPasswords
    {
      get
      {
        return ResourceManager.GetString("ProgressMessageUpdatingPasswords", resourceCulture);
      }
    }

    internal static string ProgressTitleLoadingPassword
    {
      get
      {
        return ResourceManager.GetString("ProgressTitleLoadingPassword", resourceCulture);
      }
    }

    /// <summary>
    /// Looks up the localized title of the progress dialog shown while passwords are loaded.
    /// </summary>
    internal static string ProgressTitleLoadingPasswords
    {
      get
      {
        return ResourceManager.GetString("ProgressTitleLoadingPasswords", resourceCulture);
      }
    }

    internal static string ProgressTitleUpdatingPasswords
    {
      get
      {
        return ResourceManager.GetString("ProgressTitleUpdatingPasswords", resourceCulture);
      }
    }
  }
}
