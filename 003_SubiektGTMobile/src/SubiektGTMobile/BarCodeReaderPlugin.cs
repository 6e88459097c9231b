/*
 * Detects bar codes typed into a form as keystrokes: after Install, every key the form previews
 * goes through a small state machine that starts reading on CharStart, collects letters and
 * digits, and on CharStop passes the collected text to m_delegate. A read is dropped when a
 * non-alphanumeric key arrives or when more than MaxTime seconds have passed since the start key.
 * m_delegateTrace, when set, receives the current buffer after every key.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace SubiektGTMobile
{
    class BarCodeReaderPlugin
    {
        public delegate void BCReaderDelegate(string strBarCode);

        public BCReaderDelegate m_delegate;
        public BCReaderDelegate m_delegateTrace;

        private Form m_form;
        private DateTime m_timeStart;
        private List<char> m_chars;
        private bool m_bReading;

        private char m_charStart;
        public char CharStart { get { return m_charStart; } set { m_charStart = value; } }

        private char m_charStop;
        public char CharStop { get { return m_charStop; } set { m_charStop = value; } }

        private int m_nMaxTime;
        public int MaxTime { get { return m_nMaxTime; } set { m_nMaxTime = value; } }

        public BarCodeReaderPlugin()
        {
            // Defaults are start '~', stop '*' and a two-second limit; for example, the keys
            // ~AB12* deliver "AB12".
            m_charStart = '~';
            m_charStop = '*';
            MaxTime = 2;
            m_chars = new List<char>();
            m_delegate = null;
            m_delegateTrace = null;
            Clear();
        }

        public void Install(Form form)
        {
            m_form = form;
            // KeyPreview lets the form see keys before the focused control; Handled is never set,
            // so the keys still reach that control.
            m_form.KeyPreview = true;
            m_form.KeyPress += new KeyPressEventHandler(KeyPress);
            Clear();
        }

        private bool IsGoodBarCodeChar(char ch)
        {
            return Char.IsLetterOrDigit(ch);
        }

        private void KeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_bReading == false)
            {
                // Nie rozpoczeto odczytu

                if (e.KeyChar == m_charStart)
                {
                    Clear();
                    m_bReading = true;
                    m_timeStart = DateTime.Now;
                }
            }
            else if (m_bReading == true)
            {
                // Rozpoczeto odczyt

                TimeSpan timeSpan = DateTime.Now - m_timeStart;
                // Clear does not end handling of this key: a stop key then delivers an empty
                // string, and any other valid key is added while reading is off.
                if (timeSpan > TimeSpan.FromSeconds(m_nMaxTime))
                {
                    // Przekroczono maksymalny czas

                    Clear();
                }

                if (e.KeyChar != m_charStop)
                {
                    // Kolejny znak

                    if (IsGoodBarCodeChar(e.KeyChar) == false)
                    {
                        Clear();
                    }
                    else
                    {
                        m_chars.Add(e.KeyChar);
                    }
                }
                else
                {
                    // Koniec czytania

                    if (m_delegate != null)
                    {
                        m_delegate.Invoke(GetBC());
                    }
                    Clear();
                }
            }

            // Runs for every key, including keys outside a read, after the state update above.
            if (m_delegateTrace != null)
            {
                m_delegateTrace.Invoke(GetBC());
            }
        }

        private void Clear()
        {
            m_chars.Clear();
            m_bReading = false;
        }

        private string GetBC()
        {
            StringBuilder strBuild = new StringBuilder();
            for (int i = 0; i < m_chars.Count; ++i)
            {
                strBuild.Append(m_chars[i]);
            }
            return strBuild.ToString();
        }
    }
}
