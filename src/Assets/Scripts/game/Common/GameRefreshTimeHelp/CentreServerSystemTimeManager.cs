using com.bribevex.Document;
using com.bribevex.Manager;
using UnityEngine;
namespace com.bribevex.Common
{
    public class CentreServerSystemTimeManager : SystemTimeManager
    {
    }
}
