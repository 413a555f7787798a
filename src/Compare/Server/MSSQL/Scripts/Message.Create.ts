##remark Create message <%~name%>
##include Message.Languages.ts
