using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace CalroVex.Utils
{
	public class AutomationCommand
	{
		public AutomationCommand(string commandName, string parameter)
		{
			CommandName = commandName;
			Parameter = parameter;
		}

		// Fields
		public string CommandName { get; private set; }

		public string Parameter { get; private set; }

		public bool Handled { get; set; }

		// Methods
		public bool CommandMatch([Localizable(false)] string commandName)
		{
			return string.Compare(commandName, CommandName, StringComparison.InvariantCultureIgnoreCase) == 0;
		}

		// Override methods

		// Returns the command name and parameter in a format resembling the automation command format
		public override string ToString() { return CommandName + "=" + Parameter;      }
	}

	public class AutomationCommands : List<AutomationCommand>
	{
		// Parses the specified automation commands into this typed collection.
		public AutomationCommands(string commands) { ExtractCommands(commands); }

		// Returns the parameter for the specified command or null if the command was not found
		public string GetCommandParameter(string commandName)
		{
			AutomationCommand command = FindCommand(commandName);
			return command != null ? command.Parameter : null;
		}

		// Convenience to return a bool command parameter.
		// Returns false if the command was not found.
		public bool GetBoolCommandParameter(string commandName)
		{
			AutomationCommand command = FindCommand(commandName);
			if (command == null)
				return false;
			// Only "true" in any letter case yields true; "1" or "yes" read as false.
			return string.Compare(command.Parameter, "true", true, CultureInfo.InvariantCulture) == 0;
		}

		public void SetCommandHandled(string commandName, bool handled)
		{
			AutomationCommand command = FindCommand(commandName);
			if (command != null)
				command.Handled = handled;
		}

		// Returns the AutomationCommand object of the specified command name or null if the command was not found
		public AutomationCommand FindCommand(string commandName)
		{
			// The first match wins. A duplicate name stays in the list but is never returned here.
			// Names are compared ignoring case, the same way as in CommandMatch.
			return this.FirstOrDefault(command => string.Compare(command.CommandName, commandName, true, CultureInfo.InvariantCulture) == 0);
		}

		private void ExtractCommands(string automationCommands)
		{
			// Each ';'-separated entry must hold exactly one '='. Entries with none or several
			// (e.g. "a=b=c") are dropped. Nothing is trimmed, so " a=b" stores the name " a". A
			// null input throws.
			string[] commandList = automationCommands.Split(';');
			if (commandList.Length == 0)
				return;

			foreach (string commandText in commandList)
			{
				string[] parts = commandText.Split('=');
				if (parts.Length == 2)
					Add(new AutomationCommand(parts[0], parts[1]));
			}
		}
	}
}
