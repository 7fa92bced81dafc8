// Stand-in for the Elysium library, which is not served here.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.codeplex.com/elysium", "Elysium.Controls")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
