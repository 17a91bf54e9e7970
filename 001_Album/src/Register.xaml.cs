/*
 * Runs the registration dialog for one software name. It shows the machine code from
 * RegisterHelper and lets the user copy it, then checks the typed registration code with
 * RegisterHelper.Register. DialogResult becomes true after a successful registration is
 * acknowledged, and false on cancel.
 */
using System.Windows;
using System.Windows.Controls;
using Keygen;

namespace Album
{
    /// <summary>
    /// Register.xaml 的交互逻辑
    /// </summary>
    public partial class Register : Window
    {
        string softwareName;

        public Register(string softwareName)
        {
            InitializeComponent();
            this.softwareName = softwareName;
            this.tbMachineCode.Text = RegisterHelper.GetMachineCode(softwareName);
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // Passing true asks the clipboard to keep the text after the application exits.
            Clipboard.SetDataObject(this.tbMachineCode.Text, true);
            this.tbMachineCode.SelectAll();
            this.lbInfo.Content = "已复制到剪贴板";
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (RegisterHelper.Register(softwareName, this.tbRegisterCode.Text))
            {
                if (MessageBox.Show("注册成功，谢谢您的支持", "注册成功", MessageBoxButton.OK) == MessageBoxResult.OK)
                {
                    DialogResult = true;
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show("注册码错误", "注册失败", MessageBoxButton.OK);
            }
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

        private void tbMachineCode_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clears the "copied" notice whenever the machine code text changes.
            this.lbInfo.Content = "";
        }

        private void textBlock2_GotFocus(object sender, RoutedEventArgs e)
        {
            textBlock2.SelectAll();
            // Marking the event handled keeps the full selection made here.
            e.Handled = true;
        }

        private void textBlock2_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Any partial selection is widened back to the whole text, so the field is always
            // copied in full.
            if (textBlock2.SelectionLength < textBlock2.Text.Length)
            {
                textBlock2.SelectAll();
            }
        }

    }
}
