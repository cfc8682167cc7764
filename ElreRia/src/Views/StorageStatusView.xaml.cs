/*
 * Draws a storage status cylinder on a canvas from an IStorageStatusViewModel and handles input
 * for the threshold box and slider. On load, DrawStorage clears the canvas and paints either a
 * blue body with a white free-space cylinder over its top, or a grey body with a warning icon, and
 * then adds an orange threshold arc. The threshold arc and the warning icon are tagged by name, so
 * redraws remove the old element before adding a new one. Children added later render on top, so
 * the order of these calls sets which shapes cover which.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;
using Point = System.Windows.Point;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for StorageStatusView.xaml
    /// </summary>
    public partial class StorageStatusView
    {
        /// <summary>
        /// Assigned when the DataContext implements IStorageStatusViewModel; every drawing and
        /// input handler reads it.
        /// </summary>
        private IStorageStatusViewModel _storageStatusViewModel;

        /// <summary>
        /// Matches any run of non-digit characters, so a match means the typed text must be
        /// rejected.
        /// </summary>
        private readonly Regex _numbersOnly = new Regex("[^0-9]+");
        private readonly string _thresholdLimitElementName = "ThresholdLine";
        private readonly string _warningImageElementName = "WarningName";
        /// <summary>
        /// Pixel sizes with a height of 100, so a percentage maps one to one onto pixels of
        /// cylinder height.
        /// </summary>
        private readonly int CylinderHeight = 100;
        private readonly int CylinderRadius = 50;
        
        public StorageStatusView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Clearing the canvas first keeps shapes from piling up across calls.
        /// </summary>
        public void DrawStorage()
        {
            StorageCylidnerCanvas.Children.Clear();
            if (_storageStatusViewModel.IsStorageConnected)
            {
                DrawConnectedStorage();
            }
            else
            {
                DrawDisconnectedStorage();
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (DataContext is IStorageStatusViewModel)
            {
                _storageStatusViewModel = (IStorageStatusViewModel)DataContext;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            DrawStorage();
        }

        /// <summary>
        /// Marking the event handled drops the typed text, so only digits reach the threshold box.
        /// </summary>
        private void OnThresholdTextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = _numbersOnly.IsMatch(e.Text);
        }

        private void OnThresholdTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Return) || (e.Key == Key.Escape))
            {
                DependencyObject scope = FocusManager.GetFocusScope((sender as DependencyObject));
                FocusManager.SetFocusedElement(scope, null);
                Keyboard.ClearFocus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// An empty box is reset to the current ThresholdLimit, and a parsed value above 100 is
        /// capped, so 250 becomes "100".
        /// </summary>
        private void OnThresholdTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(((TextBox)e.Source).Text))
            {
                ((TextBox)e.Source).Text = _storageStatusViewModel.ThresholdLimit.ToString();
            }
            else
            {
                int enteredValue;
                if (Int32.TryParse(((TextBox)e.Source).Text, out enteredValue) && enteredValue > 100)
                {
                    ((TextBox)e.Source).Text = "100";
                }
            }
        }

        /// <summary>
        /// Moves the threshold arc; when disconnected, the warning icon is added again afterwards
        /// so it stays above the new arc.
        /// </summary>
        private void OnThresholdSliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            DrawThresholdLimitLine();
            if (!_storageStatusViewModel.IsStorageConnected)
            {
                AddWarningImage();
            }
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _storageStatusViewModel.ToggleShowUsedSpaceInText();
        }

        /// <summary>
        /// The white cylinder starts at the same top as the full one, so with FreeSpacePercentage
        /// 40 it covers the top 40 pixels and leaves 60 pixels of blue below to show used space.
        /// </summary>
        private void DrawConnectedStorage()
        {
            DrawCylinder(CylinderRadius, CylinderHeight, Colors.CornflowerBlue, Colors.Black);
            DrawCylinder(CylinderRadius, (int) (_storageStatusViewModel.FreeSpacePercentage / 100.0 * CylinderHeight), Colors.White, Colors.CornflowerBlue);
            DrawThresholdLimitLine();
        }

        private void DrawDisconnectedStorage()
        {
            DrawCylinder(CylinderRadius, CylinderHeight, Colors.DarkGray, Colors.Black);
            DrawThresholdLimitLine();
            AddWarningImage();
        }

        /// <summary>
        /// Removing any earlier icon by name keeps only one on the canvas.
        /// </summary>
        private void AddWarningImage()
        {
            RemoveElementFromCanvas(_warningImageElementName);

            Image image = new Image();
            BitmapImage src = new BitmapImage();
            src.BeginInit();
            src.UriSource = new Uri("/mResUILibrary;Component/Media/Images/warning-32x32.png", UriKind.Relative);
            src.EndInit();
            image.Source = src;
            image.Height = 32;
            image.Width = 32;
            image.Name = _warningImageElementName; 
            // Centres the 32-pixel icon horizontally (left margin 50 - 16 = 34) and places it 60
            // pixels down.
            image.Margin = new Thickness(CylinderRadius - (image.Width / 2), CylinderHeight * 0.6, 0, 0);
            image.ToolTip = _storageStatusViewModel.StorageSpaceText;

            StorageCylidnerCanvas.Children.Add(image);
        }

        /// <summary>
        /// Builds the body as one closed path and then draws the top ellipse over it, so the
        /// ellipse hides the body's flat upper edge.
        /// </summary>
        private void DrawCylinder(int cylinderRadius, int cylinderHeight, Color fillColor, Color strokeColor)
        {
            // The ellipse's vertical radius is 30% of the radius, floored: 50 gives 15, so the
            // body's top sits at y = 30.
            int ellipseHeight = Convert.ToInt32(Math.Floor(cylinderRadius * 0.3));

            Point ptUpperLeft = new Point(0, ellipseHeight * 2);
            Point ptUpperRight = new Point(cylinderRadius * 2, ptUpperLeft.Y);
            Point ptLowerLeft = new Point(0, ptUpperLeft.Y + cylinderHeight);
            Point ptLowerRight = new Point(ptUpperLeft.X + cylinderRadius * 2, ptUpperLeft.Y + cylinderHeight);
            Point ptCenter = new Point(cylinderRadius, ptUpperLeft.Y);
            
            // Draw the elements
            Path path = new Path();
            ArcSegment arc;
            LineSegment line = DrawCylinderBody(ptLowerLeft, ptLowerRight,cylinderRadius,ellipseHeight, out arc);

            // The figure runs from the upper-left down the left side, arcs along the bottom to the
            // lower-right, and then rises to the upper-right; the fill closes it back to the
            // start.
            PathFigure figure = new PathFigure { StartPoint = ptUpperLeft };
            figure.Segments.Add(line);
            figure.Segments.Add(arc);
            line = new LineSegment(ptUpperRight, true);
            figure.Segments.Add(line);

            PathGeometry geometry = new PathGeometry();
            geometry.Figures.Add(figure);

            var rectBrush = new SolidColorBrush(strokeColor);
            path.Stroke = rectBrush;
            path.StrokeThickness = 1;
            path.Fill = new SolidColorBrush(fillColor);
            path.Data = geometry;

            StorageCylidnerCanvas.Children.Add(path);

            // Draws the top face as an ellipse centred on the body's top edge, with a fixed black
            // outline.
            path = new Path
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                Fill = new SolidColorBrush(fillColor)
            };

            geometry = new PathGeometry();
            EllipseGeometry ellGeo = new EllipseGeometry(ptCenter, cylinderRadius, ellipseHeight);
            geometry.AddGeometry(ellGeo);

            path.Data = geometry;

            StorageCylidnerCanvas.Children.Add(path);
        }

        /// <summary>
        /// Returns the left-side line and, through arc, the bottom curve with radii equal to the
        /// radius and the ellipse height.
        /// </summary>
        private static LineSegment DrawCylinderBody(Point ptLowerLeft, Point ptLowerRight, int cylinderRadius, int ellipseHeight, out ArcSegment arc)
        {
            LineSegment line = new LineSegment(ptLowerLeft, true);Size arcSize = new Size(cylinderRadius, ellipseHeight);
            arc = new ArcSegment(ptLowerRight, arcSize, 0, false, SweepDirection.Counterclockwise, true);
            return line;
        }

        /// <summary>
        /// Uses the same frame as DrawCylinder but moves the top down by ThresholdLimit.
        /// </summary>
        private void DrawThresholdLimitLine()
        {
            RemoveElementFromCanvas(_thresholdLimitElementName);

            int ellipseHeight = Convert.ToInt32(Math.Floor(CylinderRadius * 0.3));
            // With ThresholdLimit 80, y = 15 * 2 + 100 - 80 = 50, which is 80 pixels above the
            // body's bottom at y = 130.
            Point ptUpperLeft = new Point(0, ellipseHeight * 2 + CylinderHeight - _storageStatusViewModel.ThresholdLimit);
            Point ptUpperRight = new Point(CylinderRadius * 2, ptUpperLeft.Y);
            Point ptLowerLeft = new Point(0, ptUpperLeft.Y + CylinderHeight);
            Point ptLowerRight = new Point(ptUpperLeft.X + CylinderRadius * 2, ptUpperLeft.Y + CylinderHeight);
            Path path = new Path {Name = _thresholdLimitElementName};

            ArcSegment arc = new ArcSegment(ptUpperRight, new Size(CylinderRadius, ellipseHeight), 0, false, SweepDirection.Counterclockwise, true);

            // The two side lines are not stroked and the path has no fill, so only the orange arc
            // is visible.
            LineSegment line = new LineSegment(ptUpperLeft, false);
            PathFigure figure = new PathFigure { StartPoint = ptLowerLeft };
            figure.Segments.Add(line);
            figure.Segments.Add(arc);
            line = new LineSegment(ptLowerRight, false);
            figure.Segments.Add(line);

            PathGeometry geometry = new PathGeometry();
            geometry.Figures.Add(figure);

            path.Stroke = new SolidColorBrush(Colors.Orange);
            path.StrokeThickness = 2;
            path.Data = geometry;

            StorageCylidnerCanvas.Children.Add(path);
        }

        /// <summary>
        /// Removes only the first child whose Name matches; if there is no match, the canvas is
        /// left as it is.
        /// </summary>
        private void RemoveElementFromCanvas(string name)
        {
            // Stays -1 unless a match is found.
            int count = -1;
            for (int i = 0; i < StorageCylidnerCanvas.Children.Count; i++)
            {
                var element = StorageCylidnerCanvas.Children[i];
                if (element is FrameworkElement)
                {
                    FrameworkElement existingElement = (FrameworkElement)element;
                    if (existingElement.Name == name)
                    {
                        count = i;
                        break;
                    }
                }
            }

            if (count != -1)
            {
                StorageCylidnerCanvas.Children.RemoveAt(count);
            }
        }
    }
}
