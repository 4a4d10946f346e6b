/*
 * Provides a two-pane drawing page: screenshots or clipboard images become backgrounds in two
 * canvases, the user draws pen strokes, rectangles and circles on them, and both panes are
 * combined into one PNG in a Prints folder. Toolbar clicks set the shared tool and color fields,
 * which the mouse handlers of both canvases read. Those handlers share one start point, which is
 * reset to (0,0) after each release. Each drawn element pushes 1 or 2 onto an undo list naming its
 * canvas, and the undo button pops that list. A second view lists saved PNGs as thumbnails and
 * opens one, with controlPanel switching among the three panels.
 */
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using SyleLix.Support;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using SystemColors = System.Windows.SystemColors;
using Rectangle = System.Drawing.Rectangle;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace SyleLix.Utilitarios
{
    public partial class PagePaint : Page
    {
        protected System.Drawing.Point start = new System.Drawing.Point();
        protected System.Drawing.Point end = new System.Drawing.Point();

        /// <summary>
        /// Current drawing tool, read by the mouse handlers of both canvases; it starts as the pen.
        /// </summary>
        private ToolBox toolBox = ToolBox.pen;
        private enum ToolBox
        {
            pen,
            paintBucket,
            retangulo,
            circulo
        }

        /// <summary>
        /// Selected color: shown in the swatch and used as the stroke of rectangles and circles.
        /// </summary>
        private Brush colorA = Brushes.Black;

        /// <summary>
        /// Undo history: each entry is 1 or 2, naming the canvas (CanvasImage or CanvasImage2) that
        /// received one child element, in order. Example: a pen drag of three moves on the first
        /// canvas, then one rectangle on the second, gives [1,1,1,2].
        /// </summary>
        public List<int> listLastCanvasAlter = new List<int>();

        /// <summary>
        /// Start point shared by the mouse handlers of both canvases, in the coordinates of
        /// whichever canvas set it last. The value (0,0) means "no start set": MouseUp resets to
        /// it, and the rectangle and circle code replaces it with the pointer position. A real
        /// press at exactly x = 0 is treated the same way.
        /// </summary>
        Point currentPoint = new Point();
        /// <summary>
        /// GDI call used to free the bitmap handle that Bitmap.GetHbitmap creates during the screen
        /// capture.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public PagePaint()
        {
            InitializeComponent();
            // The file name is cleared so that a name left over from earlier is not reused.
            Mapping.Variaveis.PrintName = "";
            CorSelecionada.Background = colorA;
        }

        /// <summary>
        /// Handles all color swatch buttons and picks the brush by the button's Uid. An unknown Uid
        /// keeps the current color, and the swatch is refreshed either way.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                switch (((Button)(sender)).Uid)
                {
                    case "CorBranca":
                        colorA = Brushes.White;
                        break;
                    case "CorVermelha":
                        colorA = Brushes.Red;
                        break;
                    case "CorVerde":
                        colorA = Brushes.Green;
                        break;
                    case "CorAzul":
                        colorA = Brushes.Blue;
                        break;
                    case "CorPreta":
                        colorA = Brushes.Black;
                        break;
                    case "CorRoxa":
                        colorA = Brushes.Purple;
                        break;
                    case "CorAmarela":
                        colorA = Brushes.Yellow;
                        break;
                    case "CorAqua":
                        colorA = Brushes.Aqua;
                        break;
                }
                CorSelecionada.Background = colorA;
            }
            catch(Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        /// <summary>
        /// Tool buttons only change toolBox; the next mouse events on either canvas pick up the new
        /// tool.
        /// </summary>
        private void btnCirculo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                toolBox = ToolBox.circulo;
            }
            catch(Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        private void btnRetangulo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                toolBox = ToolBox.retangulo;
            }
            catch(Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        private void btnPintar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                toolBox = ToolBox.paintBucket;
            }
            catch(Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        private void btnPencil_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                toolBox = ToolBox.pen;
            }
            catch(Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        /// <summary>
        /// Shows the file grid, hides the paint and viewer panels, then fills the grid with
        /// thumbnails.
        /// </summary>
        private void btnAbrir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                controlPanel(Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed);
                getFiles();
            }
            catch(Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        /// <summary>
        /// Fills the first empty image slot, imgTela and then imgTela2. It uses the clipboard image
        /// if there is one, otherwise a capture of the primary screen. When both slots already have
        /// a source, nothing is placed. Both slots are sized to CanvasImage's current size.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Mapping.Variaveis.PrintName = "";
                if (Clipboard.ContainsImage())
                {
                    var iData = Clipboard.GetDataObject();
                    if (iData != null)
                    {
                        // Two checks must both pass: ContainsImage, and a Bitmap format on the
                        // data object.
                        if (iData.GetDataPresent(System.Windows.Forms.DataFormats.Bitmap))
                        {
                            if (imgTela.Source == null)
                            {
                                imgTela.Source = Clipboard.GetImage();
                                imgTela.Width = CanvasImage.ActualWidth;
                                imgTela.Height = CanvasImage.ActualHeight;
                            }
                            else if (imgTela2.Source == null)
                            {
                                imgTela2.Source = Clipboard.GetImage();
                                imgTela2.Width = CanvasImage.ActualWidth;
                                imgTela2.Height = CanvasImage.ActualHeight;
                            }
                        }
                    }
                }
                else
                {
                    // The bitmap takes the primary screen's size in pixels, whatever the display
                    // scaling.
                    using (var bitmap = new Bitmap(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height, PixelFormat.Format32bppArgb))
                    {
                        using (var gr = Graphics.FromImage(bitmap))
                        {
                            // Copies from the screen origin (0,0) to the bitmap's origin, over the
                            // full bitmap size.
                            gr.CopyFromScreen(0, 0, 0, 0, bitmap.Size);
                            // GetHbitmap creates a separate GDI handle that the garbage collector
                            // does not release, so DeleteObject is called below.
                            IntPtr hBitmap = bitmap.GetHbitmap();
                            if (imgTela.Source == null)
                            {
                                imgTela.Source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                                imgTela.Width = CanvasImage.ActualWidth;
                                imgTela.Height = CanvasImage.ActualHeight;
                            }
                            else if (imgTela2.Source == null)
                            {
                                imgTela2.Source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                                imgTela2.Width = CanvasImage.ActualWidth;
                                imgTela2.Height = CanvasImage.ActualHeight;
                            }
                            // The image keeps its own copy of the pixels, so the GDI bitmap is freed.
                            DeleteObject(hBitmap);
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        /// <summary>
        /// Undoes one element: pops the last entry of listLastCanvasAlter and removes the last
        /// child of the canvas it names. If that canvas has one child or none, the canvas is
        /// cleared and its image slot is emptied instead, so undoing all the way back also removes
        /// the screenshot. Nothing happens when the list is empty.
        /// </summary>
        private void btnDesfazer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (listLastCanvasAlter.Count > 0)
                {
                    var last = listLastCanvasAlter.LastOrDefault();
                    if (last == 1)
                    {
                        if (CanvasImage.Children.Count > 1)
                        {
                            CanvasImage.Children.Remove(CanvasImage.Children[CanvasImage.Children.Count - 1]);
                        }
                        else
                        {
                            CanvasImage.Children.Clear();
                            imgTela.Source = null;
                        }
                    }
                    else if ((last == 2))
                    {
                        if (CanvasImage2.Children.Count > 1)
                        {
                            CanvasImage2.Children.Remove(CanvasImage2.Children[CanvasImage2.Children.Count - 1]);
                        }
                        else
                        {
                            CanvasImage2.Children.Clear();
                            imgTela2.Source = null;
                        }
                    }
                    // The entry is popped whichever branch ran, even for a value other than 1 or
                    // 2.
                    listLastCanvasAlter.RemoveAt(listLastCanvasAlter.Count - 1);
                }
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        /// <summary>
        /// Asks for a file name with a modal that writes Mapping.Variaveis.PrintName; an empty name
        /// stops the save with a message.
        /// </summary>
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ModalSalvar modal = new ModalSalvar();
                modal.ShowDialog();
                if (Mapping.Variaveis.PrintName == "")
                {
                    MessageBox.Show("Informe o nome do arquivo");
                    return;
                }
                // Each canvas is rendered at 96 dpi, so its pixel size equals its size in
                // device-independent units, cut to whole pixels by the int casts.
                RenderTargetBitmap rtb = new RenderTargetBitmap((int)CanvasImage.ActualWidth, (int)CanvasImage.ActualHeight, 96d, 96d, PixelFormats.Pbgra32);
                rtb.Render(CanvasImage);
                BitmapFrame bf1 = BitmapFrame.Create(rtb);


                RenderTargetBitmap rtb2 = new RenderTargetBitmap((int)CanvasImage2.ActualWidth, (int)CanvasImage2.ActualHeight, 96d, 96d, PixelFormats.Pbgra32);
                rtb2.Render(CanvasImage2);
                BitmapFrame bf2 = BitmapFrame.Create(rtb2);


                int width2 = 1920;
                int height2 = 1080;

                DrawingVisual drawingVisual = new DrawingVisual();
                using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                {
                    // The panes are placed side by side: the second starts at x equal to the first
                    // pane's width. Example: two 700 x 500 canvases give a 1400 x 500 drawing.
                    drawingContext.DrawImage(bf1, new System.Windows.Rect(0, 0, bf1.Width, bf1.Height));
                    drawingContext.DrawImage(bf2, new System.Windows.Rect(bf1.Width, 0, bf2.Width, bf2.Height));
                }

                // The target is 1920 x 1080 pixels at 160 dpi, so one unit of the drawing covers
                // 160/96 ≈ 1.67 pixels. The image therefore holds a 1152 x 648 unit area from the
                // top-left; anything beyond is cut off and any shortfall stays transparent. In the
                // 1400-wide example above, only the first 452 units of the second pane appear.
                RenderTargetBitmap bmp = new RenderTargetBitmap(width2, height2, 160, 160, PixelFormats.Pbgra32);
                bmp.Render(drawingVisual);
                PngBitmapEncoder pngImage = new PngBitmapEncoder();
                pngImage.Frames.Add(BitmapFrame.Create(bmp));

                // Reads the base folder from the current user's Explorer Shell Folders key. If the
                // value is absent, the String.Empty default is used, and the Prints folder is
                // resolved from an empty base.
                string path = Convert.ToString(Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "{374DE290-123F-4565-9164-39C4925E467B}", String.Empty));
                // Creates the Prints subfolder on the first save.
                if (!Directory.Exists(string.Format("{0}\\Prints", path))) Directory.CreateDirectory(string.Format("{0}\\Prints", path));
                String fileName = string.Format("{0}\\Prints\\{1}.png", path, Mapping.Variaveis.PrintName);
                // An existing file with the same name is replaced.
                if (File.Exists(fileName)) File.Delete(fileName);
                using (FileStream stream = File.Create(fileName))
                {
                    pngImage.Save(stream);
                }

                // Pins the first canvas to its current laid-out size.
                CanvasImage.Width = CanvasImage.ActualWidth;
                CanvasImage.Height = CanvasImage.ActualHeight;
                MessageBox.Show("Arquivo salvo com sucesso");
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, true);
            }
        }

        /// <summary>
        /// Wraps a GDI+ bitmap's pixels in a WPF BitmapSource, using the bitmap's own stride and
        /// DPI. The locked data is read as 24-bit BGR, so the bitmap is expected in a 24-bit RGB
        /// layout. On any error it logs and returns null.
        /// </summary>
        public static BitmapSource ConvertBtm(Bitmap bitmap)
        {
            try
            {
                var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
                var bs = BitmapSource.Create(data.Width, data.Height, bitmap.HorizontalResolution, bitmap.VerticalResolution, System.Windows.Media.PixelFormats.Bgr24, null, data.Scan0, data.Stride * data.Height, data.Stride);
                // BitmapSource.Create runs before unlocking because Scan0 only points at the
                // pixels while the bits are locked.
                bitmap.UnlockBits(data);
                return bs;
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, false);
                return null;
            }
        }

        /// <summary>
        /// Records the press position as the start of a pen stroke, rectangle or circle.
        /// </summary>
        private void CanvasImage_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (e.ButtonState == System.Windows.Input.MouseButtonState.Pressed)
                {
                    currentPoint = e.GetPosition(this.CanvasImage);
                }
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        /// <summary>
        /// While the left button is down, the pen adds one Line per mouse move, from the previous
        /// point to the current one, then moves the start point on. Each segment is therefore one
        /// undo step. Pen strokes use the system window frame brush, not colorA.
        /// </summary>
        private void CanvasImage_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    if (toolBox == ToolBox.pen)
                    {
                        Line line = new Line();
                        line.Stroke = SystemColors.WindowFrameBrush;
                        line.X1 = currentPoint.X;
                        line.Y1 = currentPoint.Y;
                        line.X2 = e.GetPosition(this.CanvasImage).X;
                        line.Y2 = e.GetPosition(this.CanvasImage).Y;
                        currentPoint = e.GetPosition(this.CanvasImage);
                        this.CanvasImage.Children.Add(line);
                        listLastCanvasAlter.Add(1);
                    }
                    // If no press was registered (start still at (0,0)), the first dragged
                    // position becomes the rectangle's corner.
                    if (toolBox == ToolBox.retangulo)
                    {
                        if (currentPoint.X == 0.0 && currentPoint.Y == 0.0)
                        {
                            currentPoint = e.GetPosition(this.CanvasImage);
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        /// <summary>
        /// On release, draws the shape for the current tool with colorA and a 1-unit stroke. It
        /// then resets the shared start point to (0,0) for every tool.
        /// </summary>
        private void CanvasImage_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (toolBox == ToolBox.retangulo)
                {
                    if (currentPoint.X == 0)
                        currentPoint = e.GetPosition(this.CanvasImage);
                    Rect rect = new Rect();
                    // The corner is rounded to whole units, but the size below uses the unrounded
                    // start. Example: start (40.6, 20.2) and release (140, 70) give corner (41,
                    // 20) and size 99.4 x 49.8.
                    rect.Location = new Point(Convert.ToInt32(currentPoint.X), Convert.ToInt32(currentPoint.Y));
                    double width = e.GetPosition(this.CanvasImage).X - currentPoint.X;
                    double height = e.GetPosition(this.CanvasImage).Y - currentPoint.Y;
                    // A release up and to the left of the start (or at the same point) gives a
                    // default 100 x 50 box at the start point. If just one of the two sizes is
                    // negative, the box spans the start and release points.
                    if (height <= 0 && width <= 0)
                    {
                        width = 100;
                        height = 50;
                    }
                    rect = new Rect(rect.Location, new Vector(width, height));
                    RectangleGeometry myRectGeomentry = new RectangleGeometry();
                    myRectGeomentry.Rect = rect;

                    System.Windows.Shapes.Path myPath = new System.Windows.Shapes.Path();
                    myPath.Stroke = colorA;
                    myPath.StrokeThickness = 1;
                    myPath.Data = myRectGeomentry;
                    this.CanvasImage.Children.Add(myPath);
                    listLastCanvasAlter.Add(1);
                }
                // A circle always has radius 45 and is centered on the press point; the release
                // position only matters when no start point was set.
                if (toolBox == ToolBox.circulo)
                {
                    if (currentPoint.X == 0)
                        currentPoint = e.GetPosition(this.CanvasImage);

                    EllipseGeometry myEllipseGeometry = new EllipseGeometry(new Point(Convert.ToInt32(currentPoint.X), Convert.ToInt32(currentPoint.Y)), 45, 45);

                    System.Windows.Shapes.Path myPath = new System.Windows.Shapes.Path();
                    myPath.Stroke = colorA;
                    myPath.StrokeThickness = 1;
                    myPath.Data = myEllipseGeometry;
                    this.CanvasImage.Children.Add(myPath);
                    listLastCanvasAlter.Add(1);
                }
                currentPoint = new Point();
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        /// <summary>
        /// These handlers match those of CanvasImage, but they work in CanvasImage2's coordinates
        /// and push 2 onto the undo list.
        /// </summary>
        private void CanvasImage2_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (e.ButtonState == System.Windows.Input.MouseButtonState.Pressed)
                {
                    currentPoint = e.GetPosition(this.CanvasImage2);
                }
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        private void CanvasImage2_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    if (toolBox == ToolBox.pen)
                    {
                        Line line = new Line();
                        line.Stroke = SystemColors.WindowFrameBrush;
                        line.X1 = currentPoint.X;
                        line.Y1 = currentPoint.Y;
                        line.X2 = e.GetPosition(this.CanvasImage2).X;
                        line.Y2 = e.GetPosition(this.CanvasImage2).Y;
                        currentPoint = e.GetPosition(this.CanvasImage2);
                        this.CanvasImage2.Children.Add(line);
                        listLastCanvasAlter.Add(2);
                    }
                    if (toolBox == ToolBox.retangulo)
                    {
                        if (currentPoint.X == 0.0 && currentPoint.Y == 0.0)
                        {
                            currentPoint = e.GetPosition(this.CanvasImage2);
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        private void CanvasImage2_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (toolBox == ToolBox.retangulo)
                {
                    if (currentPoint.X == 0)
                        currentPoint = e.GetPosition(this.CanvasImage2);
                    Rect rect = new Rect();
                    rect.Location = new Point(Convert.ToInt32(currentPoint.X), Convert.ToInt32(currentPoint.Y));
                    double width = e.GetPosition(this.CanvasImage2).X - currentPoint.X;
                    double height = e.GetPosition(this.CanvasImage2).Y - currentPoint.Y;
                    // Same default 100 x 50 box as on the first canvas when the release is up and
                    // to the left of the start.
                    if (height <= 0 && width <= 0)
                    {
                        width = 100;
                        height = 50;
                    }
                    rect = new Rect(rect.Location, new Vector(width, height));
                    RectangleGeometry myRectGeomentry = new RectangleGeometry();
                    myRectGeomentry.Rect = rect;

                    System.Windows.Shapes.Path myPath = new System.Windows.Shapes.Path();
                    myPath.Stroke = colorA;
                    myPath.StrokeThickness = 1;
                    myPath.Data = myRectGeomentry;
                    this.CanvasImage2.Children.Add(myPath);
                    listLastCanvasAlter.Add(2);
                }
                if (toolBox == ToolBox.circulo)
                {
                    if (currentPoint.X == 0)
                        currentPoint = e.GetPosition(this.CanvasImage2);

                    EllipseGeometry myEllipseGeometry = new EllipseGeometry(new Point(Convert.ToInt32(currentPoint.X), Convert.ToInt32(currentPoint.Y)), 45, 45);

                    System.Windows.Shapes.Path myPath = new System.Windows.Shapes.Path();
                    myPath.Stroke = colorA;
                    myPath.StrokeThickness = 1;
                    myPath.Data = myEllipseGeometry;
                    this.CanvasImage2.Children.Add(myPath);
                    listLastCanvasAlter.Add(2);
                }
                currentPoint = new Point();
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        /// <summary>
        /// Both back buttons show the paint panel and hide the file list and the viewer.
        /// </summary>
        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                controlPanel(Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed);
            }
            catch(Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        private void btnVoltarViewArquivos_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                controlPanel(Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed);
            }
            catch(Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }


        /// <summary>
        /// Lists the PNG files in the Prints folder as 150 x 100 thumbnails, placed left to right
        /// in 170-unit steps, with rows 110 units apart. A file that fails to load is skipped
        /// without leaving a gap, because left only advances after a thumbnail is added. If the
        /// folder is missing, GetFiles throws; this is logged and the grid stays empty.
        /// </summary>
        public void getFiles()
        {
            try
            {
                cvImage.Children.Clear();
                String path = Convert.ToString(Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "{374DE290-123F-4565-9164-39C4925E467B}", String.Empty));
                DirectoryInfo directory = new DirectoryInfo(string.Format("{0}\\Prints", path));
                FileInfo[] files = directory.GetFiles("*.png");
                int top = 10;
                int left = 10;
                // Wrap example: an ActualWidth of 700 gives a limit of 600, so thumbnails sit at
                // left 10, 180, 350 and 520. The next left, 690, exceeds 600, so it restarts at 10
                // on a row 110 lower.
                double width = this.ActualWidth - 100;
                foreach (FileInfo item in files)
                {
                    try
                    {
                        BitmapImage bitmap = new BitmapImage(new Uri(item.FullName, UriKind.Absolute));
                        ImageBrush original = new ImageBrush(bitmap);
                        Canvas _myCanvas = new Canvas();
                        _myCanvas.Width = 150;
                        _myCanvas.Height = 100;
                        _myCanvas.Background = original;
                        // The Uid is the file name up to its first dot, so "a.b.png" gets "a"; two
                        // files sharing that prefix get the same Uid.
                        _myCanvas.Uid = item.Name.Split('.')[0].ToString();
                        _myCanvas.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.MyCanvas_MouseLeftButtonDown);
                        Canvas.SetLeft(_myCanvas, left);
                        Canvas.SetTop(_myCanvas, top);
                        cvImage.Children.Add(_myCanvas);
                        left = left + 170;
                        if (left > Convert.ToInt32(width))
                        {
                            left = 10;
                            top += 110;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }
        //evento utilizado na miniatura para carregar a imagem selecionada
        private void MyCanvas_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                String path = Convert.ToString(Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "{374DE290-123F-4565-9164-39C4925E467B}", String.Empty));
                DirectoryInfo directory = new DirectoryInfo(string.Format("{0}\\Prints", path));
                FileInfo[] files = directory.GetFiles("*.png");
                // The file is found again by its name up to the first dot, as getFiles set the
                // Uid. If nothing matches, file is null and the catch logs it.
                FileInfo file = files.Where(x => x.Name.Split('.')[0] == ((Canvas)sender).Uid).FirstOrDefault();
                // PrintName takes the full file name, extension included.
                Mapping.Variaveis.PrintName = file.Name;
                imgTelaViewArquivos.Source = new BitmapImage(new Uri(file.FullName));
                // Switches to the viewer panel.
                controlPanel(Visibility.Collapsed, Visibility.Collapsed, Visibility.Visible);
            }
            catch (Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }

        /// <summary>
        /// Sets all three panels at once; callers pass one Visible and two Collapsed to show a
        /// single panel.
        /// </summary>
        private void controlPanel(Visibility Panelpaint, Visibility gridarquivos, Visibility gridvisualizar)
        {
            try
            {
                PanelPaint.Visibility = Panelpaint;
                gridArquivos.Visibility = gridarquivos;
                gridVisualizar.Visibility = gridvisualizar;
            }
            catch(Exception e1)
            {
                LogSSO.LogRegister(e1, false);
            }
        }
    }
}
