/*
 * Declares a callback type that receives a total file size and a processed size.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public delegate void ProgressDelegate(long fileSize, long processSize);
}
