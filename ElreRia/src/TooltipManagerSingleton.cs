using System;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Toggles all tooltips in the application through an implicit ToolTip style in the application
/// resources.
/// </summary>
public sealed class TooltipManagerSingleton
    {
        private static readonly Lazy<TooltipManagerSingleton> Lazy= new Lazy<TooltipManagerSingleton>(() => new TooltipManagerSingleton());

        public static TooltipManagerSingleton Instance { get { return Lazy.Value; } }
       

        private readonly Style _hiddenTooltipsStyle;
        private TooltipManagerSingleton()
        {
            //Prepare style for tooltips that should be hidden
            _hiddenTooltipsStyle = new Style(typeof(ToolTip));
            _hiddenTooltipsStyle.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Collapsed));
            // Sealing makes the style read-only so it can be reused on every hide.
            _hiddenTooltipsStyle.Seal();
        }

        public void ShowTooltips()
        {
            
            // Removing the implicit style restores default tooltips. This is a no-op when they are
            // already shown.
            if (Application.Current.Resources.Contains(typeof(ToolTip)))
                Application.Current.Resources.Remove(typeof(ToolTip));
            
           
        }
        public void HideTooltips()
        {
            
            // Assigning through the indexer replaces any existing entry, so calling HideTooltips
            // again while tooltips are hidden is a no-op.
            Application.Current.Resources[typeof(ToolTip)] = _hiddenTooltipsStyle;
        }
    }
