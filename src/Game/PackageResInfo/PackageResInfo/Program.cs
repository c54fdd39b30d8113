/*
 * Builds localMap.txt from versionMap.txt, both in the application's base directory. Main sets
 * appPath first. ReadMapTxt then fills the shared dictMap, and GetAllFiles walks the directory
 * tree, keeping only files whose relative path appears in dictMap. SaveLocalMap writes those pairs
 * out. The order matters because GetAllFiles depends on both appPath and dictMap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PackageResInfo
{
    class Program
    {
        private static string appPath = "";
        private static Dictionary<string, string> dictMap = new Dictionary<string, string>();

        public static void GetAllFiles(Dictionary<string, string> dictFiles,string _fullName)
        {
            string[] files = Directory.GetFiles(_fullName);
            for (int i = 0, max = files.Length; i < max; ++i)
            {
                // The base directory ends with a separator, so removing it leaves a relative path
                // that is compared with the map's keys; for example, C:\app\res\a.png becomes
                // res/a.png.
                string filePath = files[i].Replace(appPath, "").Replace("\\", "/");
                if (dictMap.ContainsKey(filePath)) {
                    dictFiles.Add(filePath, dictMap[filePath]);
                }
            }

            string[] directories = Directory.GetDirectories(_fullName);
            for (int i = 0, max = directories.Length; i < max; ++i)
            {
                GetAllFiles(dictFiles, directories[i]);
            }
        }

        private static void ReadMapTxt()
        {
            FileStream fileStream = new FileStream(appPath + "versionMap.txt", FileMode.Open);
            StreamReader sr = new StreamReader(fileStream, Encoding.UTF8);
            string lineStr;
            while ((lineStr = sr.ReadLine()) != null)
            {
                if (lineStr.Length <= 0)
                    continue;

                string[] terms = lineStr.Split(' ');
                // Each line is split on spaces, and the first two parts become the key and value;
                // a repeated key makes Add throw.
                dictMap.Add(terms[0],terms[1]);
            }
            sr.Close();
            fileStream.Close();            
        }

        private static void SaveLocalMap(Dictionary<string, string> dictFiles)
        {
            string localMapPath = appPath + "localMap.txt";
            if (File.Exists(localMapPath))
            {
                // OpenWrite does not truncate, so deleting first keeps leftover bytes from a
                // longer earlier file out of the new one.
                File.Delete(localMapPath);
            }            
            FileStream fileStream = File.OpenWrite(localMapPath);
            StreamWriter writeStream = new StreamWriter(fileStream);
            foreach (KeyValuePair<string, string> kvp in dictFiles)
            {
                string content = kvp.Key + " " + kvp.Value;
                writeStream.WriteLine(content);
            }
            writeStream.Close();
            fileStream.Close();
            Console.WriteLine("保存" + localMapPath + "成功，按任意键退出！");
        }

        static void Main(string[] args)
        {
            appPath = AppDomain.CurrentDomain.BaseDirectory;           
            ReadMapTxt();
            Dictionary<string, string> dictFiles = new Dictionary<string, string>();
            GetAllFiles(dictFiles, appPath);
            SaveLocalMap(dictFiles);
            // Waits for input before the console closes.
            Console.Read();
        }

    }
}
