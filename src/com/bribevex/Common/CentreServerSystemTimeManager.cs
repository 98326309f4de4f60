/*
 * Inherits every SystemTimeManager member unchanged and adds no members of its own.
 */
using UnityEngine;
namespace com.bribevex.Common
{
    public class CentreServerSystemTimeManager : SystemTimeManager
    {
    }
}
