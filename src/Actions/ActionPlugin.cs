/*
 * Abstract base for action plugins: subclasses supply an identifier, display text, a view path and
 * the environments they support, and they stay enabled unless they override Enabled.
 */
using System;
namespace ValteMex.Orion.Core.Models.Actions
{
    /// <summary>
    /// Base action item class.
    /// </summary>
    public abstract class ActionPlugin
    {
        public abstract String ActionTypeID { get; }
        public abstract String Title { get; }
        public abstract String Description { get; }
        public abstract String ViewPath { get; }
        public abstract ActionEnviromentType[] SupportedEnviroments { get; }
        public virtual bool Enabled {
            get { return true; }
        }
    }
}
