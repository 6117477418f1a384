// Stand-in for the Silverlight plug-in runtime: a small XAML reader that builds an object tree from
// the XAML embedded beside a class (x:Class), as the class's InitializeComponent does.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly Regex Binding = new Regex(@"^\{Binding (\w+), ElementName=(\w+)\}$");

        // Loads the resource <full class name>.xaml of the target's assembly onto the target; names
        // given with x:Name go into the name scope.
        internal static void Load(object target, Dictionary<string, object> nameScope)
        {
            Type type = target.GetType();
            // Reads the XAML from a manifest resource named after the class's full name, whereas
            // Silverlight's generated InitializeComponent calls Application.LoadComponent with a
            // component URI.
            using (Stream stream = type.Assembly.GetManifestResourceStream(type.FullName + ".xaml"))
            {
                Fill(target, XElement.Load(stream), nameScope ?? new Dictionary<string, object>());
            }
        }

        private static void Fill(object target, XElement element, Dictionary<string, object> names)
        {
            FrameworkElement frameworkElement = target as FrameworkElement;
            if (frameworkElement != null)
            {
                frameworkElement.NameScope = names;
            }
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class"))
            {
                string[] name = attribute.Name.LocalName.Split('.');
                if (attribute.Name == X + "Name")
                {
                    names.Add(attribute.Value, target);
                    frameworkElement.Name = attribute.Value;
                }
                else if (name.Length == 2)
                {
                    // An attached property such as Grid.Row: Owner.SetProperty(target, value).
                    MethodInfo set = Resolve(element.GetDefaultNamespace() + name[0]).GetMethod("Set" + name[1]);
                    set.Invoke(null, new[] { target, Convert(attribute.Value, set.GetParameters()[1].ParameterType, names) });
                }
                else
                {
                    PropertyInfo property = target.GetType().GetProperty(name[0]);
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType, names), null);
                }
            }
            foreach (XElement child in element.Elements())
            {
                string[] name = child.Name.LocalName.Split('.');
                if (name.Length == 2)
                {
                    PropertyInfo property = target.GetType().GetProperty(name[1]);
                    foreach (XElement item in child.Elements())
                    {
                        Assign(target, property, Create(item, names));
                    }
                }
                else
                {
                    string content = target.GetType().GetCustomAttribute<ContentPropertyAttribute>().Name;
                    Assign(target, target.GetType().GetProperty(content), Create(child, names));
                }
            }
        }

        // Sets the property, or adds to the collection it holds when it can't be set.
        private static void Assign(object target, PropertyInfo property, object value)
        {
            if (property.GetSetMethod() != null)
            {
                property.SetValue(target, value, null);
            }
            else
            {
                ((IList)property.GetValue(target, null)).Add(value);
            }
        }

        private static object Create(XElement element, Dictionary<string, object> names)
        {
            object created = Activator.CreateInstance(Resolve(element.Name));
            Fill(created, element, names);
            return created;
        }

        private static object Convert(string value, Type type, Dictionary<string, object> names)
        {
            // Only the form {Binding Prop, ElementName=Name} is recognised here, and it is read
            // once, from an element named earlier in the tree. Silverlight instead keeps an
            // ElementName binding live and updates the target whenever the source property
            // changes.
            Match binding = Binding.Match(value);
            if (binding.Success)
            {
                object source = names[binding.Groups[2].Value];
                return source.GetType().GetProperty(binding.Groups[1].Value).GetValue(source, null);
            }
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
        }

        // The presentation namespace is this runtime's; clr-namespace:N;assembly=A is assembly A's,
        // and clr-namespace:N alone the application's assemblies, those in the plug-in's folder.
        private static Type Resolve(XName name)
        {
            if (name.NamespaceName == Presentation)
            {
                return typeof(Xaml).Assembly.GetTypes().Single(t => t.IsPublic && t.Name == name.LocalName);
            }
            string[] parts = name.NamespaceName.Substring("clr-namespace:".Length).Split(';');
            string fullName = parts[0] + "." + name.LocalName;
            if (parts.Length > 1)
            {
                return Assembly.Load(parts[1].Substring("assembly=".Length)).GetType(fullName, true);
            }
            return Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll").Select(file => Assembly.LoadFrom(file).GetType(fullName)).First(t => t != null);
        }
    }
}
