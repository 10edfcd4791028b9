/*
 * Equality comparer for strings that uses string's own case-sensitive, ordinal Equals and
 * GetHashCode.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Management;

namespace Client.Forms
{
    class CompareExcludeItems : IEqualityComparer<string>
    {
        bool IEqualityComparer<String>.Equals(String x, String y)
        {
            // A null x throws NullReferenceException, while a null y simply compares unequal.
            return x.Equals(y);
        }

        int IEqualityComparer<String>.GetHashCode(String obj)
        {
            return obj.GetHashCode();
        }        
    }   
}
