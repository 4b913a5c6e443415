/*
 * Splits CSV text into a string grid indexed by column, then row. Each line is broken into fields
 * by a regex, and the fields are stored with doubled quotes collapsed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class CSVReader : MonoBehaviour
{
   public static string[,] SplitCsvGrid(string csvText)
   {
      string[] lines = csvText.Split('\n');

      //finding the max width of all the lines
      int width = 0;
      for (var i = 0; i < lines.Length; i++)
      {
         string[] row = SplitCsvLine(lines[i]);
         width = Mathf.Max(width, row.Length);
      }

      // The grid is [column, row], with one column and one row more than the widest line and the
      // line count. Cells that a shorter line doesn't reach stay null.
      string[,] outputGrid = new string[width+1, lines.Length + 1];
      
      for (int i = 0; i < lines.Length; i++)
      {
         string[] row = SplitCsvLine(lines[i]);
         for (int j = 0; j < row.Length; j++)
         {
            outputGrid[j, i] = row[j];
            
            // Строки, содержащие запятые. Заменить двойные кавычки в одинарные
            outputGrid[j, i] = outputGrid[j, i].Replace("\"\"", "\"");
         }
      }

      return outputGrid;
   }

   public static string[] SplitCsvLine(string line)
   {
      // Each match is one field: an empty field (a lookahead at a comma or line end), a quoted
      // field kept without its outer quotes, or an unquoted run. ExplicitCapture makes the named
      // group x group 1.
      return (from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line,
            @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
            System.Text.RegularExpressions.RegexOptions.ExplicitCapture)
         select m.Groups[1].Value).ToArray();
   }
}
