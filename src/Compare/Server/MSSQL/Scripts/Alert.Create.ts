##remark Create alert <%~name%>
EXEC msdb.dbo.sp_add_alert @name = <%name%>, @message_id = <%new.message_id%>, @severity = <%new.severity%>, @enabled = <%new.enabled%>, @delay_between_responses = <%new.delay_between_responses%>,
	@notification_message = <%new.notification_message%>, @include_event_description_in = <%new.include_event_description%>, @database_name = <%new.database_name%>, @event_description_keyword = <%new.event_description_keyword%>,
	@job_name = <%new.job_name%>, @performance_condition = <%new.performance_condition%>, @category_name = <%new.category_name%>
##include Alert.Notifications.ts
