using System;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace ICSharpCode.FormsDesigner.Services
{
	//INameCreationService
	class NameCreationService : INameCreationService
	{
		
		#region Implementation of INameCreationService
		/// <summary>
		/// Creates a new name that is unique to all components in the specified container.
		/// </summary>
		public string CreateName(IContainer container, Type dataType)
		{
			int i = 0 ;
			string name = "打印项";
			// Matched on the bare type name, so any type named RuleAndGrid or UserPanel, in any
			// namespace, gets these prefixes.
			if(dataType.Name =="RuleAndGrid")
                name = "打印区域";
            if (dataType.Name == "UserPanel")
                name = "标签";
			// Suffixes start at 1 and the first one not already in the container is taken, so with
			// 打印项1 present the next name is 打印项2. Freed numbers are reused.
			do
			{
				i++;
			}while(container.Components[name + i.ToString()] !=null );
			return name + i.ToString();
		}
		
		/// <summary>
		/// Validates that the specified name is legal.
		/// </summary>
		/// <exception cref="System.ArgumentException">
		/// name is null or not valid.
		/// </exception>
		public void ValidateName(string name)
		{
			if (!this.IsValidName(name)) {
				throw new ArgumentException("Invalid name: " + name);
			}
		}
		
		///<summary>
		///Valid if the name starts with a letter and the rest is composed of letters or digits.
		///</summary>
		public bool IsValidName(string name)
		{
			if (name == null || name.Length == 0)
				return false;
			
			// Char.IsLetter accepts CJK characters, so the generated Chinese names pass this
			// check.
			if (!Char.IsLetter(name, 0))
				return false;
			
			if (name.StartsWith("_"))
				return false;
			
			for (int i = 0; i < name.Length; i++) {
				if (!Char.IsLetterOrDigit(name, i)) {
					return false;
				}
			}
			return true;
		}
		
		#endregion
	}
}
