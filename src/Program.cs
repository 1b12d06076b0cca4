/*
 * Opens a file in an already running Visual Studio and moves the caret to a given line, taking the
 * path and line number from the first two command-line arguments. It looks up the editor's
 * automation object by ProgID in the order 14.0, 15.0, then 16.0. For the first one found, it
 * activates the main window, opens the file in its primary view and calls GotoLine on the active
 * document's selection. Errors are written to the console without a trailing newline.
 */
using System;
using System.Runtime.InteropServices;
using EnvDTE80;
using EnvDTE;
namespace OpenFileLine
{
    class Program
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);
        static void Main(string[] args)
        {
            string inputFileName = null;
            int inputLineNumber = 0;
            try
            {
                inputFileName = args[0];
                // A non-numeric line argument leaves 0 here, and Max lifts it to 1; for example
                // "-5" parses to -5 and becomes 1.
                Int32.TryParse(args[1], out inputLineNumber);
                inputLineNumber = Math.Max(inputLineNumber, 1);
            }
            catch (Exception)
            {

                // With fewer than two arguments, indexing args throws and the program ends
                // silently.
                return;
            }
            // Only a missing editor falls through to the next version; a step that fails in a
            // running instance is reported, and no other version is tried.
            DTE2 visuiualStudioInstance = null;
            try
            {
                // GetActiveObject throws when no instance with this ProgID is running, which
                // leaves the variable null for the check in the catch block.
                visuiualStudioInstance = (DTE2)System.Runtime.InteropServices.Marshal.GetActiveObject("VisualStudio.DTE.14.0");
                visuiualStudioInstance.MainWindow.Activate();
                Window window = visuiualStudioInstance.ItemOperations.OpenFile(inputFileName, EnvDTE.Constants.vsViewKindPrimary);
          
                // ActiveDocument is read after OpenFile, and its selection is cast to
                // TextSelection to reach GotoLine.
                TextSelection objSel = (EnvDTE.TextSelection)visuiualStudioInstance.ActiveDocument.Selection;
                objSel.GotoLine(inputLineNumber);

            }
            catch (Exception firstEx)
            {
                if (visuiualStudioInstance != null)
                {
                    Console.Write(firstEx.Message);
                    return;
                }
                //if visual studio 2015 does not exist, try visual studio 2017
                try
                {
                    visuiualStudioInstance = (DTE2)System.Runtime.InteropServices.Marshal.GetActiveObject("VisualStudio.DTE.15.0");
                    visuiualStudioInstance.MainWindow.Activate();
                    Window window = visuiualStudioInstance.ItemOperations.OpenFile(inputFileName, EnvDTE.Constants.vsViewKindPrimary);
                    TextSelection objSel = (EnvDTE.TextSelection)visuiualStudioInstance.ActiveDocument.Selection;
                    objSel.GotoLine(inputLineNumber);
                }
                catch (Exception ex)
                {
                    //if visual studio 2017 does not exist, try visual studio 2019
                    Console.Write(ex.Message);
                    // The message is written before this null check, so it also appears when no
                    // 15.0 instance exists and the 16.0 attempt follows.
                    if (visuiualStudioInstance != null)
                    {
                        return;
                    }
                    try
                    {
                        visuiualStudioInstance = (DTE2)System.Runtime.InteropServices.Marshal.GetActiveObject("VisualStudio.DTE.16.0");
                        visuiualStudioInstance.MainWindow.Activate();
                        Window window = visuiualStudioInstance.ItemOperations.OpenFile(inputFileName, EnvDTE.Constants.vsViewKindPrimary);
                        TextSelection objSel = (EnvDTE.TextSelection)visuiualStudioInstance.ActiveDocument.Selection;
                        objSel.GotoLine(inputLineNumber);

                    }
                    catch (Exception innerEx)
                    {
                        // The last attempt's error is written, and Main returns normally without
                        // setting an exit code.
                        Console.Write(innerEx.Message);
                    }
                }
            }
           
        }
    }
}
