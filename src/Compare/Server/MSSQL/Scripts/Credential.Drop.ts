##remark Drop credential <%~name%>
DROP CREDENTIAL [<%~name%>]
