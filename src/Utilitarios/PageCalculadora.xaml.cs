/*
 * Runs a calculator page with four operations, percent and sign change, driven by button clicks
 * and typed text. Digits, point and backspace go through ProcessKey and AddToDisplay into the
 * Display string, while operator keys go through ProcessOperation, which keeps one pending
 * operator in LastOper and its first operand in LastValue. CalcResults applies that operator to
 * LastValue and Display through Calc and writes the result back to Display. EraseDisplay marks the
 * shown number as a result or an operand already taken, so the next digit starts a new number.
 * Numbers are parsed and formatted with the invariant culture, so '.' is the decimal separator.
 */
using SyleLix.Support;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SyleLix.Utilitarios
{
    /// <summary>
    /// Lógica interna para PageCalculadora.xaml
    /// </summary>
    public partial class PageCalculadora : Page
    {
        /// <summary>
        /// Display starts empty, which UpdateDisplay would also show as 0.
        /// </summary>
        public PageCalculadora()
        {
            InitializeComponent();
            txtDigito.Text = "0";
            txthist.Text = "";
            txtSubconta.Text = "";
        }

        /// <summary>
        /// An empty string means no operation is pending; CalcResults then does nothing, so an
        /// operator after the first number only stores it.
        /// </summary>
        private string LastOper = "";
        /// <summary>
        /// Set after an operator, a result or a sign change: ProcessKey empties Display before the
        /// next digit, and the arithmetic operators and = read it as "no new number typed since".
        /// </summary>
        private bool EraseDisplay
        {
            get { return _erasediplay; }
            set { _erasediplay = value; }
        }
        private string Display
        {
            get { return _display; }
            set { _display = value; }
        }
        private string LastValue
        {
            get
            {
                if (_last_val == string.Empty) return "0";
                return _last_val;
            }
            set { _last_val = value; }
        }
        private string _display = string.Empty;
        private string _last_val;
        private bool _erasediplay;

        private void BtnDigito_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the first character of the button's content is used as the key.
                string str = ((Button)sender).Content.ToString();
                char[] chars = str.ToCharArray();
                ProcessKey(chars[0]);
            }
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
        }
        private void ProcessKey(char c)
        {
            try
            {
                // Clearing here rather than when the operator is pressed keeps the previous number
                // shown until a new one starts.
                if (EraseDisplay)
                {
                    Display = string.Empty;
                    EraseDisplay = false;
                }
                AddToDisplay(c);
            }
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
        }
        private void AddToDisplay(char c)
        {
            try
            {
                // A second point in the same number is ignored, and the return also skips
                // UpdateDisplay.
                if (c == '.')
                {
                    if (Display.IndexOf('.', 0) < 0)
                        Display += c.ToString();
                    else return;
                }
                else if (((c >= '0') && (c <= '9')))
                {
                    // A zero on an empty entry is dropped, so entries carry no leading zeros: keys
                    // 0, 0, 7 give "7".
                    if (c == '0')
                    {
                        if (!string.IsNullOrEmpty(Display))
                            Display += c.ToString();
                        else return;
                    }
                    else
                    {
                        Display += c.ToString();
                    }
                }
                else if (c == (char)8)
                {
                    // Character 8 is backspace: longer entries lose their last character, and a
                    // single character leaves the entry empty.
                    if (Display.Length > 1)
                    {
                        int len = Display.Length;
                        Display = Display.Remove(len - 1, 1);
                    }
                    else Display = string.Empty;
                }

                // Any other character reaches this point without changing Display.
                UpdateDisplay();
            }
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
        }
        private void UpdateDisplay()
        {
            try
            {
                // An empty entry shows 0 and also ends the current expression, moving the trail in
                // txtSubconta to txthist; this happens on C and when backspace empties the entry.
                if (Display == string.Empty)
                {
                    txtDigito.Text = "0";
                    txthist.Text = txtSubconta.Text;
                    txtSubconta.Text = "";
                }
                else txtDigito.Text = Display;
            }
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
        }

        private void btnOperacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ProcessOperation(((Button)sender).Content.ToString());
            }
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
        }
        private void ProcessOperation(string s)
        {
            try
            {
                // Extends the expression trail before any state changes: an empty trail starts as
                // Display plus the key, otherwise Display and the key are appended, and every "C"
                // is removed. Example: 12, +, 3, = gives "12+" and then "12+3="; a following C
                // appends the 15 and moves "12+3=15" to txthist.
                txtSubconta.Text = (txtSubconta.Text == "" 
                    ? string.Format("{0}{1}", Display, s) 
                    : string.Format("{0}{1}{2}", txtSubconta.Text, Display, s != "C" ? s : string.Empty)).Replace("C", string.Empty);
                switch (s)
                {
                    // Sign change works on LastValue, so Display is copied there first; the result
                    // is kept as LastValue and LastOper is cleared so "=" does not repeat it. While
                    // the second operand is typed, the pending operation keeps its operator and
                    // first operand, so "=" applies it to the negated number.
                    case "+/-":
                        // Reads the raw field rather than LastValue, so a null or empty first
                        // operand is restored unchanged. Example: 7, -, 3, +/-, = shows -3 and
                        // then 7 - (-3) = 10. Right after an operator the pending operation is
                        // dropped instead: 5, +, +/- leaves -5 with nothing pending.
                        string operPendente = EraseDisplay ? "" : LastOper, valorPendente = _last_val;
                        LastOper = s;
                        LastValue = Display;
                        CalcResults();
                        LastValue = Display;
                        EraseDisplay = true;
                        LastOper = "";
                        if (operPendente != "")
                        {
                            LastOper = operPendente;
                            LastValue = valorPendente;
                            EraseDisplay = false;
                        }
                        break;
                    // With no new number since the last operator, the key only replaces the
                    // pending operator; otherwise the pending operation is finished first and its
                    // result, or the plain entry when none was pending, becomes the first operand.
                    // Example: 12, +, 3, * finishes 12+3, leaving LastValue "15" and LastOper "*".
                    // The -, * and + cases below follow the same steps.
                    case "/":
                        if (EraseDisplay)
                        {
                            LastOper = s;
                        }
                        else
                        {
                            CalcResults();
                            LastOper = s;
                            LastValue = Display;
                            EraseDisplay = true;
                        }
                        break;
                    case "*":
                        if (EraseDisplay)
                        {
                            LastOper = s;
                        }
                        else
                        {
                            CalcResults();
                            LastOper = s;
                            LastValue = Display;
                            EraseDisplay = true;
                        }
                        break;
                    case "-":
                        if (EraseDisplay)
                        {
                            LastOper = s;
                        }
                        else
                        {
                            CalcResults();
                            LastOper = s;
                            LastValue = Display;
                            EraseDisplay = true;
                        }
                        break;
                    case "+":
                        if (EraseDisplay)
                        {
                            LastOper = s;
                        }
                        else
                        {
                            CalcResults();
                            LastOper = s;
                            LastValue = Display;
                            EraseDisplay = true;
                        }
                        break;
                    // Does nothing when no new number was typed, so a repeated = does not reapply
                    // the last operation. Keeping the result as LastValue lets an operator pressed
                    // next chain on it: 12, +, 3, =, *, 2, = gives 30.
                    case "=":
                        if (EraseDisplay)
                        {
                            return;
                        }
                        CalcResults();
                        EraseDisplay = true;
                        LastOper = "";
                        LastValue = Display;
                        break;
                    // Unlike the other operators, percent always calculates. Right after an
                    // operator it becomes the pending operator and computes LastValue times
                    // Display over 100 at once, with Display still holding that operand, so 50, +,
                    // % gives 25. Otherwise it finishes any pending operation and makes % the next
                    // one, so 200, %, 15, = gives 200*15/100 = 30.
                    case "%":
                        if (EraseDisplay)
                        {
                            LastOper = s;
                        }
                        CalcResults();
                        LastOper = s;
                        LastValue = Display;
                        EraseDisplay = true;
                        break;
                    // Clears the pending operation and both operands, after which LastValue reads
                    // as "0". EraseDisplay is not reset, and with Display already empty, clearing
                    // it again before the next digit changes nothing.
                    case "C":
                        LastOper = "";
                        Display = LastValue = string.Empty;
                        UpdateDisplay();
                        break;
                }
            }
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
        }
        private void CalcResults()
        {
            try
            {
                // With no pending operator, Display stays as typed.
                if (LastOper == "") return;
                double d = Calc(LastOper);
                // Invariant formatting keeps '.' as the separator, so Calc can parse this result
                // again as the next operand.
                Display = d.ToString(CultureInfo.InvariantCulture);
                UpdateDisplay();
            }
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
        }
        /// <summary>
        /// LastValue is the left operand and Display the right one, and the parameter hides the
        /// field of the same name. An entry that fails to parse, or a non-finite result, ends in
        /// the catch, which returns 0 after showing the message.
        /// </summary>
        private double Calc(string LastOper)
        {
            double d = 0;
            try
            {
                switch (LastOper)
                {
                    case "/":
                        d = Convert.ToDouble(LastValue, CultureInfo.InvariantCulture) / Convert.ToDouble(Display, CultureInfo.InvariantCulture);
                        CheckResult(d);
                        break;
                    case "+":
                        d = Convert.ToDouble(LastValue, CultureInfo.InvariantCulture) + Convert.ToDouble(Display, CultureInfo.InvariantCulture);
                        CheckResult(d);
                        break;
                    case "*":
                        d = Convert.ToDouble(LastValue, CultureInfo.InvariantCulture) * Convert.ToDouble(Display, CultureInfo.InvariantCulture);
                        CheckResult(d);
                        break;
                    case "%":
                        d = (Convert.ToDouble(LastValue, CultureInfo.InvariantCulture) * Convert.ToDouble(Display, CultureInfo.InvariantCulture)) / 100;
                        CheckResult(d);
                        break;
                    case "-":
                        d = Convert.ToDouble(LastValue, CultureInfo.InvariantCulture) - Convert.ToDouble(Display, CultureInfo.InvariantCulture);
                        CheckResult(d);
                        break;
                    // Sign change negates LastValue alone, ignores Display, and is the only case
                    // without CheckResult.
                    case "+/-":
                        d = Convert.ToDouble(LastValue, CultureInfo.InvariantCulture) * (-1);
                        break;
                }
            }
            catch
            {
                d = 0;
                MessageBox.Show("A operação não pode ser realizada", "");
            }
            return d;
        }

        /// <summary>
        /// Throws on an infinite or NaN result, so Calc gives 0 and shows its message instead.
        /// </summary>
        private void CheckResult(double d)
        {
            // Dividing doubles by zero gives infinity, or NaN for 0/0, instead of an exception, so
            // this check is what turns such results into the error message.
            if (double.IsNegativeInfinity(d) || double.IsPositiveInfinity(d) || double.IsNaN(d))
                throw new Exception("Valor Ilegal");
        }
        /// <summary>
        /// Handles typed text: only its first character counts, and marking the event handled stops
        /// it from going any further.
        /// </summary>
        private void OnWindowKeyDown(object sender, TextCompositionEventArgs e)
        {
            try
            {
                string str = e.Text;
                char c = str.ToCharArray()[0];
                e.Handled = true;
                // Digits, point and backspace are entry keys. Every other character goes to
                // ProcessOperation, where only the strings in its switch change the calculation
                // state.
                bool isValue = c >= '0' && c <= '9' || c == '.' || c == (char)8;
                if (isValue)
                {
                    ProcessKey(c);
                }
                else ProcessOperation(c.ToString());
            }
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
        }
    }
}
