##remark Alter message <%~name%>
##include Message.Languages.ts
