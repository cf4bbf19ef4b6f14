// Заглушка: заменяет Microsoft.VisualBasic.Interaction.CreateObject (COM-объекты здесь не создать).
// "Excel.Application" даёт заглушку Excel (ExcelApplication.cs), любой другой класс - отказ, как у CreateObject.
using System;

namespace Microsoft.VisualBasic
{
    public static class Interaction
    {
        public static object CreateObject(string ProgId, string ServerName = "")
        {
            if (string.Equals(ProgId, "Excel.Application", StringComparison.OrdinalIgnoreCase))
                return new ExcelStub.Application();
            throw new Exception("Cannot create ActiveX component.");
        }
    }
}
