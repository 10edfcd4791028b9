using System;
using System.Globalization;

using IDComponent.AppResource;
using IDComponent.Utility;

namespace Client.Utility
{
    /// <summary>
    /// The history of the operations run on the account from this computer, one line per
    /// operation in the user's OperationHistory.txt: start, end, operation and its errors.
    /// </summary>
    public class HistoryDBAPI
    {
        /// <summary>
        /// Appends the operation that started at dtStart and ends now.
        /// </summary>
        public void SaveOperationStatusToLocalDB(GlobalOperation objOperation, DateTime dtStart)
        {
            try
            {
                Util objUtil = new Util(objOperation.sLogPath, objOperation.sEXEPath);
                string folder = objOperation.sAppPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\" + objOperation.sUsername + "\\";
                string line = string.Join("\t", new string[]
                {
                    dtStart.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    objOperation.OpType,
                    string.IsNullOrEmpty(objOperation.sErrors) ? "Success" : objOperation.sErrors.Replace(Environment.NewLine, " ")
                });
                objUtil.WriteFile_Append(folder, "OperationHistory.txt", line + Environment.NewLine, System.Text.Encoding.UTF8);
            }
            catch (Exception)
            {
            }
        }
    }
}
