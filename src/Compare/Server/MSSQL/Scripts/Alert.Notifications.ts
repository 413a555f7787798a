##foreach all.operators
##if not exists new
EXEC msdb.dbo.sp_delete_notification @alert_name = <%parent.parent.name%>, @operator_name = <%name%>
##endif
##if not exists old and exists new
EXEC msdb.dbo.sp_add_notification @alert_name = <%parent.parent.name%>, @operator_name = <%name%>, @notification_method = <%new#notification_method#%>
##endif
##if exists old and exists new and not equal
EXEC msdb.dbo.sp_update_notification @alert_name = <%parent.parent.name%>, @operator_name = <%name%>, @notification_method = <%new#notification_method#%>
##endif
##endfor
