namespace BranoTro.Evo.ConnectorRestLib.Resources;


[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class ErrorMessages
{
    private static global::System.Resources.ResourceManager? resourceMan;

    private static global::System.Globalization.CultureInfo? resourceCulture;

    internal ErrorMessages()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (ReferenceEquals(resourceMan, null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BranoTro.Evo.ConnectorRestLib.Resources.ErrorMessages", typeof(ErrorMessages).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo? Culture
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

    internal static string? ErrorAcquireServiceAccessToken => ResourceManager.GetString("ErrorAcquireServiceAccessToken", resourceCulture);

    internal static string? ErrorDiscoverInstances => ResourceManager.GetString("ErrorDiscoverInstances", resourceCulture);

    internal static string? ErrorIdentityAccessToken => ResourceManager.GetString("ErrorIdentityAccessToken", resourceCulture);

    internal static string? ErrorIdentityUserInfo => ResourceManager.GetString("ErrorIdentityUserInfo", resourceCulture);
}
