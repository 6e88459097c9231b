/*
 * Turns the mouse or stylus events of one control into gestures: a click, a tap-and-hold, or a
 * straight swipe left, right, up or down. Install subscribes the handlers. MouseDown resets the
 * point list and starts timing, MouseMove records points while the stylus is down, and MouseUp
 * stops timing and runs Recognize, which reports the result through m_delegate. Times are
 * performance-counter ticks from PDA, where PDA.Frequency is ticks per second.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SGTM.AppCode;
using System.Drawing;

namespace SubiektGTMobile
{
    public class GesturePlugin
    {
        public delegate void GestureDelegate(object sender, GestureEnum eGesture);
        Control m_ctrl;

        long m_timeStart;
        long m_timeStop;
        List<Point> m_points;

        bool m_bStylusDown = false;

        public GestureDelegate m_delegate;

        int m_nMinLength;
        public enum GestureEnum
        {
            gestLeft = 0,
            gestRight,
            gestUp,
            gestDown,
            gestClick,
            gestTapAndHold
        } ;
        public int MinLength { get { return m_nMinLength; } set { m_nMinLength = value; } }

        int tapAndHoldTime;

        public int TabAndHoldTime { get { return tapAndHoldTime; } set { tapAndHoldTime = value; } }
        int m_nMaxOdchylenie;

        public int MaxOdchylenie { get { return m_nMaxOdchylenie; } set { m_nMaxOdchylenie = value; } }
        long m_nMaxTime;

        /// <summary>
        /// The value is stored in ticks, and Frequency/1000 is divided first. With a Frequency of
        /// 1,000,500, setting 1000 stores 1,000,000 ticks, and reading it back gives
        /// 1,000,000*1000/1,000,500 = 999.
        /// </summary>
        public long MaxTime { get { return m_nMaxTime * 1000 / PDA.Frequency; } set { m_nMaxTime = PDA.Frequency / 1000 * value; } }

        public GesturePlugin()
        {
            MinLength = 20;
            MaxOdchylenie = 20;
            MaxTime = 1000;
            tapAndHoldTime = 10000000;
        }

        /// <summary>
        /// Must run before any mouse event arrives, since it creates the point list that the
        /// handlers use. m_delegate must also be set, because Recognize calls it without a check.
        /// </summary>
        public void Install(Control ctrl)
        {
            m_ctrl = ctrl;

            m_points = new List<Point>();

            ctrl.MouseDown += new MouseEventHandler(MouseDown);
            ctrl.MouseMove += new MouseEventHandler(MouseMove);
            ctrl.MouseUp += new MouseEventHandler(MouseUp);
        }
        public void MouseDown(object sender, MouseEventArgs e)
        {
            Clear();
            m_bStylusDown = true;
            PDA.QueryPerformanceCounter(ref m_timeStart);
            m_points.Add(new Point(e.X, e.Y));
        }
        public void MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bStylusDown) m_points.Add(new Point(e.X, e.Y));
        }
        public void MouseUp(object sender, MouseEventArgs e)
        {
            PDA.QueryPerformanceCounter(ref m_timeStop);
            m_points.Add(new Point(e.X, e.Y));
            m_bStylusDown = false;
            Recognize();
        }
        void Recognize()
        {
            long time = m_timeStop - m_timeStart;

            // A stroke is a click when every point stays within 15 pixels of the first on both
            // axes. Under one second of counter time it is a click; otherwise it is a
            // tap-and-hold.
            bool jestKlik = true;
            for (int i = 1; i < m_points.Count; ++i)
            {
                if (!(Math.Abs(m_points[0].X - m_points[i].X) <= 15 && Math.Abs(m_points[0].Y - m_points[i].Y) <= 15))
                {
                    jestKlik = false;
                }
            }
            if (jestKlik)
            {
                if (time < PDA.Frequency)
                    m_delegate(m_ctrl, GestureEnum.gestClick);
                else
                    m_delegate(m_ctrl, GestureEnum.gestTapAndHold);
            }
            else
                if (time < m_nMaxTime)
                {
                    // Each direction starts possible and the checks below rule directions out. A
                    // swipe is reported only if exactly one survives, and a stroke slower than
                    // MaxTime reports nothing.
                    bool left = true;
                    bool right = true;
                    bool up = true;
                    bool down = true;

                    // Each step must move the same way. Y grows downward on screen, so up means Y
                    // never increases.
                    for (int i = 1; i < m_points.Count; ++i)
                    {
                        if (m_points[i - 1].X < m_points[i].X) left = false;
                        if (m_points[i - 1].X > m_points[i].X) right = false;

                        if (m_points[i - 1].Y < m_points[i].Y) up = false;
                        if (m_points[i - 1].Y > m_points[i].Y) down = false;
                    }
                    // Drifting off the axis by more than MaxOdchylenie cancels both directions on
                    // that axis.
                    for (int i = 1; i < m_points.Count; ++i)
                    {
                        if (Math.Abs(m_points[0].Y - m_points[i].Y) > m_nMaxOdchylenie)
                        { left = false; right = false; }

                        if (Math.Abs(m_points[0].X - m_points[i].X) > m_nMaxOdchylenie)
                        { up = false; down = false; }
                    }

                    // Net travel between the first and last point must reach MinLength. For
                    // example, (100,50),(80,52),(60,55) leaves only left, since X falls by 40 and
                    // Y drifts only 5.
                    if (Math.Abs(m_points[0].X - m_points[m_points.Count - 1].X) < m_nMinLength)
                    { left = false; right = false; }

                    if (Math.Abs(m_points[0].Y - m_points[m_points.Count - 1].Y) < m_nMinLength)
                    { up = false; down = false; }

                    if (left && !right && !up && !down) m_delegate(m_ctrl, GestureEnum.gestLeft);
                    if (!left && right && !up && !down) m_delegate(m_ctrl, GestureEnum.gestRight);
                    if (!left && !right && up && !down) m_delegate(m_ctrl, GestureEnum.gestUp);
                    if (!left && !right && !up && down) m_delegate(m_ctrl, GestureEnum.gestDown);
                }

        }
        void Clear()
        {
            m_points.Clear();
            m_bStylusDown = false;
        }
    }
}
