/*
 * Lets the user pick a window background from the image files in a Background_Images folder two
 * directory levels above the application's base directory. On load, each file becomes a
 * BackgroundImage item in a collection bound to the list view, and the first item is selected.
 * Each selection re-encodes the chosen file as PNG, stores it Base64-encoded in the application
 * settings and keeps its bitmap. OK hands that bitmap to the main menu and saves the settings,
 * while the tree view switches between three panels.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using CShare.Model;
using System.Collections.ObjectModel;
using CShare.LanguageSupport;

namespace CShare
{
    /// <summary>
    /// Interaction logic for GeneralSettingsWindow.xaml
    /// </summary>
    public partial class GeneralSettingsWindow : Window
    {
        /// <summary>
        /// Items shown in LstView_ChangeBackground; each carries the bitmap, its file path and the
        /// brush that marks the current selection.
        /// </summary>
        private ObservableCollection<BackgroundImage> Collection_BgImage = new ObservableCollection<BackgroundImage>();
        /// <summary>
        /// Bitmap of the most recent selection; it stays null until a selection occurs, and while
        /// it is null the OK button does nothing.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage TempBgImage;

        public GeneralSettingsWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                LstView_ChangeBackground.ItemsSource = Collection_BgImage;

                // The image folder is looked up beside the base directory's parent: for a base
                // directory of C:\App\bin\Debug, the two GetParent calls reach C:\App, and its
                // subdirectory Background_Images is searched.
                string base_directory = LornedexConstants.BaseDirectory;

                if (!string.IsNullOrEmpty(base_directory))
                {
                    DirectoryInfo bin_dir_info = Directory.GetParent(base_directory);

                    if (bin_dir_info.Exists)
                    {
                        DirectoryInfo Parent_Dir_info = Directory.GetParent(bin_dir_info.ToString());

                        if (Parent_Dir_info.Exists)
                        {
                            DirectoryInfo[] DirInfoList = Parent_Dir_info.GetDirectories();
                            foreach (DirectoryInfo info in DirInfoList)
                            {
                                // The name match is exact and case-sensitive, and only the first
                                // matching subdirectory is used because the loop returns after
                                // handling it.
                                if (info.Name == "Background_Images")
                                {
                                    if (info.Exists)
                                    {
                                        FileInfo[] finfo_arr = info.GetFiles();

                                        if (finfo_arr.Count() > 0)
                                        {
                                            foreach (FileInfo fil_ele in finfo_arr)
                                            {
                                                // Each file is loaded on its own, so one unreadable
                                                // or non-image file is logged and skipped without
                                                // stopping the rest.
                                                try
                                                {
                                                    Collection_BgImage.Add(new BackgroundImage()
                                                    {
                                                        Background_Image = new BitmapImage(new Uri(fil_ele.FullName)),
                                                        FilePath = fil_ele.FullName,
                                                        SelectedItemColour = new System.Windows.Media.SolidColorBrush() { Color = System.Windows.Media.Colors.Transparent }
                                                    });
                                                }
                                                catch (System.Exception Ex)
                                                {
                                                    MainMenu.Log.Fatal("Loading background images:" + Ex.ToString());
                                                }
                                            }
                                            // Setting index 0 raises SelectionChanged, which fills
                                            // TempBgImage and the settings value, so OK works
                                            // without a click.
                                            if (Collection_BgImage.Count > 0)
                                            {
                                                LstView_ChangeBackground.SelectedIndex = 0;
                                                CMD_OK.Focus();
                                            }
                                        }
                                        else
                                        {
                                            SetErrorMessage(CollaborateShare.BackgroundImages_NotAvailble);
                                        }
                                    }
                                    // Because of this return, the missing-directory message below
                                    // appears only when no subdirectory matched the name.
                                    return;
                                }
                            }
                            SetErrorMessage(CollaborateShare.BackgroundImageDirectory_NotAvailable);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from outside the per-file loop end up here, for example a null parent
                // when the path reaches a drive root; only the message is logged, and the list
                // keeps whatever was added so far.
                MainMenu.Log.Fatal("General Settings Window Loaded: " + ex.Message);
            }
        }

        /// <summary>
        /// Hides the image list and shows Msg in its place.
        /// </summary>
        private void SetErrorMessage(String Msg)
        {
            this.LstView_ChangeBackground.Visibility = System.Windows.Visibility.Collapsed;
            this.TXT_ErrorMessage.Visibility = System.Windows.Visibility.Visible;
            this.TXT_ErrorMessage.Text = Msg;
        }

        /// <summary>
        /// Applies and persists the choice only after a selection has been made. Cancel and Escape
        /// close without calling Save, though the in-memory settings object already holds the
        /// Base64 value of the last selection.
        /// </summary>
        private void CMD_OK_Click(object sender, RoutedEventArgs e)
        {
            if (TempBgImage != null)
            {
                MainMenu.GetInstance().SetSelectedImageAsBackground(TempBgImage);
                CShare.Properties.Settings.Default.Save();
                this.Close();
            }
        }

        /// <summary>
        /// Re-encodes any loaded image as PNG in memory and returns the bytes, so the stored value
        /// is PNG whatever the source file's format.
        /// </summary>
        private Byte[] ImageToByteArray(System.Drawing.Image ImgIn)
        {
            MemoryStream ms = new MemoryStream();
            ImgIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            return ms.ToArray();
        }

        private void LstView_ChangeBackground_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LstView_ChangeBackground.SelectedIndex > -1)
            {
                BackgroundImage Bg_Image = LstView_ChangeBackground.SelectedItem as BackgroundImage;
                if (Bg_Image != null)
                {
                    // The System.Drawing image is disposed right after encoding because FromFile
                    // keeps the file open until then.
                    System.Drawing.Image Img = System.Drawing.Image.FromFile(Bg_Image.FilePath);
                    Byte[] Img_byte = ImageToByteArray(Img);
                    Img.Dispose();
                    CShare.Properties.Settings.Default.BackgroundImage = Convert.ToBase64String(Img_byte);
                    TempBgImage = Bg_Image.Background_Image;

                    // Every item is reset before the selected one gets the highlight brush, so
                    // only one item is marked at a time.
                    foreach (var ele in Collection_BgImage)
                    {
                        ele.SelectedItemColour = new System.Windows.Media.SolidColorBrush() { Color = System.Windows.Media.Colors.Transparent };
                    }

                    Bg_Image.SelectedItemColour = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom("#f58025");
                }
            }
        }

        private void CMD_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Compares the key's name, which equals Key.Escape's name.
            if (e.Key.ToString() == "Escape")
            {
                this.Close();
            }
        }

        /// <summary>
        /// The three panels are exclusive: each tree item handler collapses all of them and then
        /// shows its own.
        /// </summary>
        private void CollapseAllGrids()
        {
            GRD_BackgroundImage.Visibility = System.Windows.Visibility.Collapsed;
            GRD_About.Visibility = System.Windows.Visibility.Collapsed;
            GRD_IPAddress.Visibility = System.Windows.Visibility.Collapsed;  
        }

        private void TreeViewItem_BackgroundImage_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CollapseAllGrids();
            GRD_BackgroundImage.Visibility = System.Windows.Visibility.Visible;
        }

        private void TreeViewItem_About_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CollapseAllGrids();
            GRD_About.Visibility = System.Windows.Visibility.Visible;           
        }

        private void TreeViewItem_IpAddress_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CollapseAllGrids();
            GRD_IPAddress.Visibility = System.Windows.Visibility.Visible;
        }

    }
}
