/*
 * Abstract base for the UI commands, adding nothing to CommandBase.
 */
using UnityEngine;

namespace com.bribevex.Context.UI
{
	public abstract class UIBaseCommand : CommandBase
	{
	}
}
