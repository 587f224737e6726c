/*
 * Stores an int XORed with a random key and XORs it again on read, so the number is never kept as
 * is in the field; implicit conversions let it be used where an int is expected.
 */
using System;
using UnityEngine;

namespace WelneRo.Protection
{
    // Целое, которое хранится в памяти в зашифрованном виде (XOR со случайным ключом)
    [Serializable]
    public struct Protected_Int
    {
        [SerializeField]
        private int value;

        [SerializeField]
        private int key;

        public Protected_Int(int value)
        {
            // Range(1, int.MaxValue) excludes the upper bound, so the key lies between 1 and
            // int.MaxValue - 1; value 5 with key 3 stores 6, and 6 ^ 3 gives back 5.
            key = UnityEngine.Random.Range(1, int.MaxValue);
            this.value = value ^ key;
        }

        // Значение, которое защищено
        public int EncryptedValue
        {
            get { return value ^ key; }
        }

        public static implicit operator int(Protected_Int protectedInt)
        {
            return protectedInt.EncryptedValue;
        }

        /// <summary>
        /// Every assignment from an int picks a new key.
        /// </summary>
        public static implicit operator Protected_Int(int value)
        {
            return new Protected_Int(value);
        }

        public override string ToString()
        {
            return EncryptedValue.ToString();
        }
    }
}
