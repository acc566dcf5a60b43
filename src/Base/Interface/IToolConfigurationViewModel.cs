/*
 * Internal contract for a tool configuration editor: the edited configuration, read-only and error
 * state, an input-finished callback, save availability with change notification, and Unsubscribe.
 */
namespace Telbezo.Palplus.Integration.Controls.Base.Interface
{
	using System;
	using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;

	interface IToolConfigurationViewModel
	{
		bool IsReadOnly { get; }
		bool IsErrorTextNotVisible { get; }
		ToolUpdateConfiguration ControlConfiguration { get; set; }
		Action<bool> OnFinishInput { get; set; }
		void Unsubscribe();
		bool CanSave { get; }
		event EventHandler UpdateCanSaveEventHandler;
	}
}
