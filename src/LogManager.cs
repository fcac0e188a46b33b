/*
 * Keeps error and exception logs in a file. Initialize points to a log folder next to the
 * persistent data path, creates it, and deletes older exception and packet files so each run
 * starts empty. LogWriteFile then appends one entry per call.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class LogManager
{
    static string LOG_FILE_PATH = string.Empty;
    static string LOG_EXCEPTION_FILE_NAME = "Exception.txt";
    static string LOG_PACKET_FILE_NAME = "Packet.txt";

	public static void Initialize()
	{
        StringBuilder sb = new StringBuilder();
        sb.Append(Application.persistentDataPath);
        // "/../" makes the log folder a sibling of the persistent data folder.
        sb.Append("/../log/");
		LOG_FILE_PATH = sb.ToString();

		if (!Directory.Exists(LOG_FILE_PATH)) Directory.CreateDirectory(LOG_FILE_PATH);

		if (File.Exists(LOG_FILE_PATH + LOG_EXCEPTION_FILE_NAME))
        {
            File.Delete(LOG_FILE_PATH + LOG_EXCEPTION_FILE_NAME);
        }

        if (File.Exists(LOG_FILE_PATH + LOG_PACKET_FILE_NAME))
        {
            File.Delete(LOG_FILE_PATH + LOG_PACKET_FILE_NAME);
        }
	}

    public static void Log(string err, params object[] list)
    {
    }

    public static void LogError(string err, params object[] list)
    {
    }

	public static void LogWarning(string err, params object[] list)
    {
    }

    // 로그 파일 쓰기
    public static void LogWriteFile(string log, string stackTrace, LogType logType)
    {
        // Opens and closes the file on each call in append mode; needs Initialize first, or the
        // bare file name is used relative to the working directory.
        using (FileStream fs = new FileStream(LOG_FILE_PATH + LOG_EXCEPTION_FILE_NAME, FileMode.Append, FileAccess.Write))
        {
            using (StreamWriter file = new StreamWriter(fs, Encoding.UTF8))
            {
                // "hh" is a 12-hour clock with no AM/PM marker; the stack trace follows on the
                // next line.
                file.WriteLine(string.Format("[{0}][{1}] : {2}\n[Stack Trace] : {3}", logType, DateTime.Now.ToString("hh:mm:ss"), log, stackTrace));
            }
        }
    }
}
