/*
 * Stand-in for the host's native TaxCenter.dll, built with gcc into the host program's folder.
 * The plug-in calls GetData, ExecuteCommand and SetPreferences; the host program gives it the
 * sales tax data and receives the commands and preferences through the TaxCenterHost_ calls.
 */
#include <stdlib.h>
#include <string.h>

typedef int (*command_callback)(int widget_id, int command_id, const char *args);
typedef int (*preferences_callback)(int widget_id, const char *prefs);

static char *sales_tax_data = NULL;
static command_callback on_command = NULL;
static preferences_callback on_preferences = NULL;

void TaxCenterHost_SetSalesTaxData(const char *xml)
{
    free(sales_tax_data);
    sales_tax_data = (xml != NULL) ? strdup(xml) : NULL;
}

void TaxCenterHost_SetCallbacks(command_callback command, preferences_callback preferences)
{
    on_command = command;
    on_preferences = preferences;
}

/* Widget -1 asks for the whole sales tax data; the string is malloc'ed for the caller to free. */
int GetData(int widget_id, char **data)
{
    const char *xml = (widget_id == -1 && sales_tax_data != NULL) ? sales_tax_data : "";
    data[0] = strdup(xml);
    return data[0] != NULL;
}

int ExecuteCommand(int widget_id, int command_id, const char *args)
{
    return (on_command != NULL) ? on_command(widget_id, command_id, args) : 0;
}

int SetPreferences(int widget_id, const char *prefs)
{
    return (on_preferences != NULL) ? on_preferences(widget_id, prefs) : 0;
}
