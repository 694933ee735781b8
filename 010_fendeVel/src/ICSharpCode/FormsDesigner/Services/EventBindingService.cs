using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;

namespace ICSharpCode.FormsDesigner.Services
{
	///<summary>
	///A very basic event binding service, that will create method names using the component name and the event name.
	///</summary>
	public class EventBindingService : System.ComponentModel.Design.EventBindingService
	{
		public EventBindingService(IServiceProvider provider) : base(provider)	{
		}
		
		///<summary>
		///Generate a method name from the component name and the event name
		///</summary>
		///<param name="component">Component with which the event is associated</param>
		///<param name="e">Description of the event, expecting EventDescriptor.DisplayName to be non null</param>
		///<returns>The method name that is to be used for the specified component event</returns>
		protected override string CreateUniqueMethodName(System.ComponentModel.IComponent component, System.ComponentModel.EventDescriptor e)
		{
            // Capitalises the first letter of the site name and joins it to the event name, e.g.
            // site "label1" and event "Click" give "Label1_Click". The component must be sited
            // with a non-empty name, or the indexing throws.
            return string.Format("{0}_{1}", char.ToUpper(component.Site.Name[0]) + component.Site.Name.Substring(1) , e.DisplayName);
		}
		
		///<summary>
		///Returns the name of the event type's Invoke method, if there is one
		///</summary>
		protected override ICollection GetCompatibleMethods(EventDescriptor e)
		{
			ArrayList compatibleMethods = new ArrayList();
			// Offers at most one entry, the Invoke method name of the event's delegate type, as
			// the compatible handler.
			MethodInfo invokeMethod = e.EventType.GetMethod("Invoke");
			if (null != invokeMethod) {
				compatibleMethods.Add(invokeMethod.Name);
			}
			return compatibleMethods;
		}
		
		///<summary>
		///Function is called to determine whether or not source code can be shown for an event in a component.
		///</summary>
		///<returns>Returns false no matter what.</returns>
		protected override bool ShowCode()
		{
			// The designer never switches to a code view for an event; all three ShowCode
			// overloads return false.
			return false;
		}
		///<summary>
		///Function is called to determine whether or not source code line can be shown for an event in a component.
		///</summary>
		///<returns>Returns false no matter what.</returns>
		protected override bool ShowCode(int lineNumber)
		{
			return false;
		}
		
		///<summary>
		///Function is called to determine whether or not source code can be shown for an event in a component.
		///</summary>
		///<returns>Returns false no matter what.</returns>
		protected override bool ShowCode(IComponent component, EventDescriptor edesc, string methodName)
		{
			return false;
		}
		
	}
}
