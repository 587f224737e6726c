using System;
using System.Text;
using UnityEngine;

namespace WelneRo.Utils
{
    public static class Utils
    {
        private const string cipherKey = "WelneRo";

        // Примитивное шифрование: XOR байтов строки с ключом и Base64
        public static string Encrypt(string text)
        {
            return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
        }

        public static string Decrypt(string text)
        {
            return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text)));
        }

        private static byte[] Xor(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] ^= (byte)cipherKey[i % cipherKey.Length];
            }
            return bytes;
        }

        // Расстояние от a до b больше range
        public static bool IsRangeHigh(Vector3 a, Vector3 b, float range)
        {
            return Vector3.Distance(a, b) > range;
        }

        // Расстояние от a до b меньше range
        public static bool IsRangeLow(Vector3 a, Vector3 b, float range)
        {
            return Vector3.Distance(a, b) < range;
        }
    }
}
