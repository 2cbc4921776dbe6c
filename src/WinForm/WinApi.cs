using System.Runtime.InteropServices;

namespace WinForm;

public class WinApi
{

    public const int WM_NCLBUTTONDOWN = 0xA1;
    /// <summary>
    /// Sending WM_NCLBUTTONDOWN with HT_CAPTION after ReleaseCapture makes Windows drag the window
    /// as if its title bar were grabbed.
    /// </summary>
    public const int HT_CAPTION = 0x2;
    public const int MOUSEWHEEL = 0x020A;
    [DllImport("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
    [DllImport("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
    [DllImportAttribute("user32.dll")]
    public static extern bool ReleaseCapture();
    [DllImport("User32.dll")] 
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);  
        [DllImport("User32.dll")] 
        private static extern bool SetForegroundWindow(IntPtr hWnd);  
        
    [DllImport("Gdi32.dll")]
    public static extern IntPtr CreateRoundRectRgn
    (
        int nLeftRect,     
        int nTopRect,      
        int nRightRect,     
        int nBottomRect,    
        int nWidthEllipse,  
        int nHeightEllipse  
    );  

    [DllImport("Gdi32.dll")]
    public static extern bool DeleteObject(IntPtr hObject);

    public static void MakeRound(Control target, int radius = 20)
    {
        // Width and height of the ellipse are both radius, so the visible corner curve is
        // radius/2; the region takes the current size and is not updated on resize. FromHrgn
        // copies the region, so the handle is deleted after it.
        var hRgn = CreateRoundRectRgn(0, 0, target.Width, target.Height, radius, radius);
        target.Region=Region.FromHrgn(hRgn);    //圆角处理  
        DeleteObject(hRgn);
        
    }
    
}
